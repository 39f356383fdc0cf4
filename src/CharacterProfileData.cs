/*
 * CharacterProfileState is the saved record of gold and fans. CharacterProfileData wraps it in a
 * StateModel whose setters save on every assignment, so each change to either count is one save.
 */
using TabTale;
using ZenmeNia;

[System.Serializable]
public class CharacterProfileState : IStateData
{
	public int goldNum;
	public int funsNum;

	public string GetStateName()
	{
		return "CharacterProfile";
	}

	public string ToLogString()
	{
		return "gold:" + goldNum + " fans:" + funsNum;
	}

	public IStateData Clone()
	{
		// Returns a new instance with both counts copied, so changing the copy leaves this state
		// untouched.
		CharacterProfileState data = new CharacterProfileState();
		data.goldNum = goldNum;
		data.funsNum = funsNum;
		return data;
	}
}

/// <summary>
/// The player's gold and fans, kept across restarts.
/// </summary>
public class CharacterProfileData : StateModel<CharacterProfileState>
{
	public static CharacterProfileData Instance
	{
		// Resolved from the app context, which binds this model as a singleton, so every caller
		// gets the same instance.
		get { return TallenorRoot.GetInstance<CharacterProfileData>(); }
	}

	public int GoldNum
	{
		get { return _data.goldNum; }
		set
		{
			_data.goldNum = value;
			Save();
		}
	}

	public int FunsNum
	{
		get { return _data.funsNum; }
		set
		{
			_data.funsNum = value;
			Save();
		}
	}
}
