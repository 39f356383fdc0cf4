using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fans counter: fans earned go to the player's fans, and the counter shows the total.
/// </summary>
public class GameFansControl : MonoBehaviour
{
	[SerializeField]
	private Text m_NumText;

	public void AddFans(int num)
	{
		CharacterProfileData.Instance.FunsNum += num;
		m_NumText.text = CharacterProfileData.Instance.FunsNum.ToString();
	}
}
