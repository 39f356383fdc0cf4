using UnityEngine;

public class GameLightControl : MonoBehaviour {

	private float m_HSV_H = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Hue climbs one degree per frame and wraps from 360 back to 1.
		m_HSV_H ++;

		if(m_HSV_H >= 360.0f)
		{
			m_HSV_H = 1.0f;
		}
		
		Color _Color = Color.HSVToRGB(m_HSV_H / 360 , 122.0f / 255.0f , 229.0f / 255.0f);
		
		GetComponent<SkinnedMeshRenderer> ().material.SetColor ("_ConeColor" , _Color);
	}
}
