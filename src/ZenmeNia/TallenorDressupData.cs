/*
 * Builds fifteen clip entries, five per girl, through Clip, and maps each dress-up scene to the
 * string id of its wardrobe. By Clip's rule the three standby entries are identical, while every
 * other entry names its girl's number. TallenorRoot binds this class as a singleton, so all scenes
 * share one instance.
 */
using System.Collections.Generic;

namespace ZenmeNia
{
	/// <summary>
	/// The dress-up scenes' data: the wardrobe each scene offers and the clips of the three girls.
	/// </summary>
	public class TallenorDressupData
	{
		public CCAnimationData CA_Dressup_01_Standby = Clip(1, "com_standby");
		public CCAnimationData CA_Dressup_01_Pose1 = Clip(1, "clothes_pose01");
		public CCAnimationData CA_Dressup_01_Pose2 = Clip(1, "clothes_pose02");
		public CCAnimationData CA_Dressup_01_Top = Clip(1, "du_jacket");
		public CCAnimationData CA_Dressup_01_Bottom = Clip(1, "du_sleeve");
		public CCAnimationData CA_Dressup_02_Standby = Clip(2, "com_standby");
		public CCAnimationData CA_Dressup_02_Pose1 = Clip(2, "clothes_pose01");
		public CCAnimationData CA_Dressup_02_Pose2 = Clip(2, "clothes_pose02");
		public CCAnimationData CA_Dressup_02_Top = Clip(2, "du_jacket");
		public CCAnimationData CA_Dressup_02_Bottom = Clip(2, "du_sleeve");
		public CCAnimationData CA_Dressup_03_Standby = Clip(3, "com_standby");
		public CCAnimationData CA_Dressup_03_Pose1 = Clip(3, "clothes_pose01");
		public CCAnimationData CA_Dressup_03_Pose2 = Clip(3, "clothes_pose02");
		public CCAnimationData CA_Dressup_03_Top = Clip(3, "du_jacket");
		public CCAnimationData CA_Dressup_03_Bottom = Clip(3, "du_sleeve");

		/// <summary>
		/// Shared by every instance. A scene missing from this table makes GetSceneID return an
		/// empty id.
		/// </summary>
		private static readonly Dictionary<TallenorSceneID, string> s_SceneIDs = new Dictionary<TallenorSceneID, string>
		{
			{ TallenorSceneID.DressupPopShop, "PopShop" },
			{ TallenorSceneID.DressupClubCraze, "ClubCraze" },
			{ TallenorSceneID.DressupEclaires, "Eclaires" },
			{ TallenorSceneID.DressupRMoney, "RMoney" },
			{ TallenorSceneID.DressupSunSports, "SunSports" },
		};

		/// <summary>
		/// The wardrobe (TallenorRoleDressSceneHolder id) of a dress-up scene.
		/// </summary>
		public string GetSceneID(TallenorSceneID sceneID)
		{
			string id;
			// A scene not in the table gives an empty string.
			return s_SceneIDs.TryGetValue(sceneID, out id) ? id : string.Empty;
		}

		private static CCAnimationData Clip(int player, string state)
		{
			// Standby gets an empty second value. Every other state gets a two-digit player name:
			// Clip(2, "du_jacket") gives "player02@du_jacket", and D2 pads 1 to 01.
			return new CCAnimationData(state, state == "com_standby" ? string.Empty : string.Format("player{0:D2}@{1}", player, state));
		}
	}
}
