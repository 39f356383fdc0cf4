/*
 * Every second, tweens the mesh material's "_ConeFalloff" texture offset from (0,0) to (1,1) and
 * starts over, so the texture scrolls diagonally without end.
 */
using UnityEngine;
using System.Collections;

public class GameLaserAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (Show ());
	}

	IEnumerator Show()
	{
		while(true)
		{
			LeanTween.value (gameObject, 0.0f, 1.0f, 1).setOnUpdate ( (float value) => {

				GetComponent<MeshRenderer>().material.SetTextureOffset("_ConeFalloff", new Vector2(value , value));
				
			});
			
			yield return new WaitForSeconds (1.0f);
		}
	}
}
