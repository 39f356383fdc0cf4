using UnityEngine;

namespace Game
{
	/// <summary>
	/// The contest's data: its prefabs, the score bands of the three places, the clips the models
	/// play, and the places and scores of the last show (Left are the A rivals, Right the B rivals).
	/// </summary>
	public class GameContestData
	{
		public static string EventItemPrefabsPath = "contest_event_item";
		public static string ChooseScenePopPrefabsPath = "Panel_ContestChooseScene";

		// The score of each place falls in [Height, Low).
		public const int FirstScoreHeight = 90;
		public const int FirstScoreLow = 100;
		public const int SecondScoreHeight = 75;
		public const int SecondScoreLow = 90;
		public const int ThirdScoreHeight = 60;
		public const int ThirdScoreLow = 75;

		public int CharacterResultRank { get; set; }
		public int LeftCharacterResultRank { get; set; }
		public int RightCharacterResultRank { get; set; }
		public int CharacterScore { get; set; }
		public int LeftCharacterScore { get; set; }
		public int RightCharacterScore { get; set; }

		public CCAnimationData CA_Contest_Walk = new CCAnimationData("contest_walk", string.Empty, WrapMode.Loop);
		public CCAnimationData CA_Contest_Standby = new CCAnimationData("com_standby", string.Empty, WrapMode.Loop);
		public CCAnimationData CA_Contest_Fall01 = new CCAnimationData("contest_fall01", "player@contest_fall01");
		public CCAnimationData CA_Contest_Fall02 = new CCAnimationData("contest_fall02", "player@contest_fall02");
		public CCAnimationData CA_Contest_Crown = new CCAnimationData("contest_crown", "player@contest_crown");
		public CCAnimationData CA_Contest_Crown2 = new CCAnimationData("contest_crown2", "player@contest_crown2");
		public CCAnimationData CA_Contest_Glad = new CCAnimationData("contest_glad", "player@contest_glad");
		public CCAnimationData CA_Contest_Player01_Pos01 = Pose(1, 1);
		public CCAnimationData CA_Contest_Player02_Pos01 = Pose(2, 1);
		public CCAnimationData CA_Contest_Player03_Pos01 = Pose(3, 1);
		public CCAnimationData CA_Contest_Player01_Pos02 = Pose(1, 2);
		public CCAnimationData CA_Contest_Player02_Pos02 = Pose(2, 2);
		public CCAnimationData CA_Contest_Player03_Pos02 = Pose(3, 2);

		private static CCAnimationData Pose(int player, int pose)
		{
			string state = string.Format("contest_pos{0:D2}", pose);
			return new CCAnimationData(state, string.Format("player{0:D2}@{1}", player, state));
		}
	}
}
