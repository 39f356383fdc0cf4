/*
 * Chooses the character's next animation. Outside selection status it always returns standby. In
 * selection it returns the interact pose, then two random picks from standby and pose, then the
 * interact pose again.
 */
using UnityEngine;
using System.Collections.Generic;
using ZenmeNia;

public class SpaAnimationData : ISceneAnimationData {
	int random_count = 0;
	List<CCAnimationData> m_basicData = null;
	List<CCAnimationData> m_poseData = null;
	int oldIndex = -1;
	public SpaAnimationData(){
		Init ();
	}
	
	void Init () {
		SpaData data = SpaData.Instance;
		m_basicData = new List<CCAnimationData> {data.CA_Spa_Standby,data.CA_Spa_Pose};
		m_poseData = new List<CCAnimationData> { data.CA_Spa_Interact01  };
	}

	public CCAnimationData GetNextAnimData(){
		int animIndex = 0;
		if (!SpaData.Instance.isSelectionStatus) {
			return m_basicData[animIndex];
		}
		// random_count counts down from 2, so the interact pose recurs every third call.
		if (random_count <= 0) {
			random_count = 2;
			return m_poseData [animIndex];
		}else{
			random_count--;
			animIndex = Random.Range(0, m_basicData.Count);
			return m_basicData[animIndex];
		}
	}


	private int getRandomIndex(){
		int index = Random.Range(0, m_basicData.Count);
		if (index != oldIndex) {
			oldIndex = index;
			return index;
		}
		return getRandomIndex();
	}

}
