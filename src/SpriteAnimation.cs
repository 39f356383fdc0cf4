/*
 * Loops the Image through m_Sprites forever, one sprite every 0.1 seconds, from a coroutine
 * started once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimation : MonoBehaviour
{

	public Sprite[] m_Sprites;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine(play());
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	private IEnumerator play()
	{
		for (int i = 0; i < m_Sprites.Length; i++) {
			transform.GetComponent<Image>().sprite = m_Sprites[i];
			yield return new WaitForSeconds(0.1f);

			if(i==m_Sprites.Length-1)
			{
				// Set to -1 so the increment restarts at 0; an empty array simply ends the
				// coroutine.
				i=-1;
			}
		}
	}
}
