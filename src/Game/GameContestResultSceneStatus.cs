/*
 * Animates one scene's row in the contest review: the bar widens, an icon pops in, an entered or
 * not-entered mark follows, and a completed mark appears only when GlobalData reports the scene
 * complete. m_SceneStatusType, set in the inspector, picks which scene is checked.
 */
namespace Game
{
	using System.Collections;
	using UnityEngine;
	using UnityEngine.UI;
	using TabTale;
	using ZenmeNia;

	public class GameContestResultSceneStatus : GameView
	{
		[SerializeField]
		private RectTransform m_SceneTrans;

		[SerializeField]
		private GameObject m_SceneIcon;

		[SerializeField]
		private Image m_SceneEnter;

		[SerializeField]
		private GameObject m_SceneComplete;

		[Inject]
		public GameGlobalData GlobalData{get;set;}

		[SerializeField]
		private Sprite m_EnterSpr;

		[SerializeField]
		private Sprite m_NoEnterSpr;

		[SerializeField]
		private SceneStatusType m_SceneStatusType;

		public IEnumerator ShowSceneStatus()
		{
			m_SceneIcon.SetActive(false);
			m_SceneEnter.gameObject.SetActive(false);
			m_SceneComplete.gameObject.SetActive(false);

			m_SceneTrans.SetWidth(40f);
			// The update callback receives the tweened width itself, from 40 to 200, not a
			// fraction, and applies it directly.
			LeanTween.value(gameObject,40f,200f,0.15f).setOnUpdate((percent)=>{m_SceneTrans.SetWidth(percent);});

			TallenorAudio.PlaySound(TallenorAudioID.Contest_Result);	

			// Each wait matches the tween before it so the parts appear in order; a whole row
			// takes 0.4 s, or 0.5 s when the scene is complete.
			yield return new WaitForSeconds(0.15f);
			m_SceneIcon.transform.localScale = Vector3.zero;
			m_SceneIcon.SetActive(true);
			LeanTween.scale(m_SceneIcon,Vector3.one,0.15f).setEase(LeanTweenType.easeOutBack);

			yield return new WaitForSeconds(0.15f);
			m_SceneEnter.transform.localScale = Vector3.zero;
			m_SceneEnter.gameObject.SetActive(true);

			if(GlobalData.GetEnterScene(m_SceneStatusType))
			{
				m_SceneEnter.sprite = m_EnterSpr;
			}else{
				m_SceneEnter.sprite = m_NoEnterSpr;
			}
			
			LeanTween.scale(m_SceneEnter.gameObject,Vector3.one,0.1f).setEase(LeanTweenType.easeOutBack);
			yield return new WaitForSeconds(0.1f);
			
			if(GlobalData.GetCompleteScene(m_SceneStatusType))
			{
				m_SceneComplete.transform.localScale = Vector3.zero;
				m_SceneComplete.SetActive(true);
				LeanTween.scale(m_SceneComplete,Vector3.one,0.1f).setEase(LeanTweenType.easeOutBack);
				yield return new WaitForSeconds(0.1f);
			}
		}
		
	}
}
