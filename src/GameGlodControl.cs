using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gold counter: gold earned goes to the player's gold, and the counter shows the total.
/// </summary>
public class GameGlodControl : MonoBehaviour
{
	[SerializeField]
	private Text m_NumText;

	public void AddGlod(int num)
	{
		CharacterProfileData.Instance.GoldNum += num;
		m_NumText.text = CharacterProfileData.Instance.GoldNum.ToString();
	}
}
