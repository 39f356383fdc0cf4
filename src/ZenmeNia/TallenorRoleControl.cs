using System.Collections.Generic;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Makes the characters. The main roles are made once and kept, with their clothes, from scene
	/// to scene; temporary roles belong to the scene that makes them.
	/// </summary>
	public class TallenorRoleControl
	{
		private readonly Dictionary<string, TallenorRoleEntity> m_MainRoles = new Dictionary<string, TallenorRoleEntity>();
		private Transform m_MainRoot;

		[Inject]
		public TallenorAssetControl assetControl { get; set; }

		[Inject]
		public Game.GameGlobalData globalData { get; set; }

		private TallenorRoleEntity m_CurRole;

		/// <summary>
		/// The role being made over now; the first main role until a scene picks one.
		/// </summary>
		public TallenorRoleEntity CurRole
		{
			get
			{
				if (m_CurRole == null)
				{
					Pair<Game.GameRoleID, string> role = globalData.MainRoleNames[0];
					m_CurRole = GetOrCreateMainRole(globalData.GetRoleConfigID(role.First), role.Second);
				}
				return m_CurRole;
			}
			set { m_CurRole = value; }
		}

		/// <summary>
		/// The object that holds the main roles (made with the first of them); a scene with roles of
		/// its own hides it.
		/// </summary>
		public GameObject gameObject
		{
			get { return m_MainRoot != null ? m_MainRoot.gameObject : null; }
		}

		public TallenorRoleEntity GetOrCreateMainRole(string configID, string name)
		{
			TallenorRoleEntity role;
			if (m_MainRoles.TryGetValue(name, out role) && role != null)
			{
				return role;
			}
			if (m_MainRoot == null)
			{
				m_MainRoot = new GameObject("MainRoles").transform;
				Object.DontDestroyOnLoad(m_MainRoot.gameObject);
			}
			role = CreateTempRole(configID, name, m_MainRoot, false);
			m_MainRoles[name] = role;
			return role;
		}

		public TallenorRoleEntity CreateTempRole(string configID, string name, Transform parent = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			GameObject model = TallenorLoad.Instantiate("role/" + configID, go.transform, TallenorLoad.TransStayOption.Non);
			model.name = "model";
			TallenorRoleEntity role = go.AddComponent<TallenorRoleEntity>();
			role.Init(configID, model, assetControl.ConfigHolder);
			go.SetActive(active);
			return role;
		}
	}
}
