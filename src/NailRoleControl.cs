using System.Collections;
using System.Collections.Generic;
using Game;
using TabTale;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// The three characters of the nail salon: their line-up, the tap on one, and the chosen one slid
/// to the middle (the others stand aside) for her hands to be done.
/// </summary>
public class NailRoleControl : GameView
{
	private const float RoleSpace = 0.8f;
	private const float AsideX = 2f;
	private const float MoveTime = 0.5f;

	[Inject]
	public TallenorRoleControl roleControl { get; set; }

	[Inject]
	public GameGlobalData gameGlobalData { get; set; }

	[SerializeField]
	private Transform m_BraceletsColliderRoot;

	private List<NailRoleEntity> m_RoleList = new List<NailRoleEntity>();

	private NailRoleEntity m_CurRole;

	/// <summary>
	/// Shows the main roles in line-up order, from left to right, each with her hands ready (made
	/// where she stands before she goes to her place).
	/// </summary>
	public void InitRole()
	{
		for (int i = 0; i < gameGlobalData.MainRoleNames.Count; i++)
		{
			Pair<GameRoleID, string> name = gameGlobalData.MainRoleNames[i];
			TallenorRoleEntity role = roleControl.GetOrCreateMainRole(gameGlobalData.GetRoleConfigID(name.First), name.Second);
			role.gameObject.SetActive(true);
			NailRoleEntity entity = new NailRoleEntity();
			entity.role_index = i + 1;
			entity.Init(role, m_BraceletsColliderRoot);
			role.transform.SetLocal_X(GetLineUpX(i));
			m_RoleList.Add(entity);
		}
	}

	/// <summary>
	/// Three roles: left, middle and right of the middle.
	/// </summary>
	private static float GetLineUpX(int index)
	{
		return (index - 1) * RoleSpace;
	}

	/// <summary>
	/// Back to the line-up; the roles whose nails were done show them off.
	/// </summary>
	public void SetSelectState()
	{
		m_CurRole = null;
		for (int i = 0; i < m_RoleList.Count; i++)
		{
			LeanTween.moveLocalX(m_RoleList[i].role.gameObject, GetLineUpX(i), MoveTime);
			m_RoleList[i].PlayShow();
		}
	}

	/// <summary>
	/// The role under the pointer, or null.
	/// </summary>
	public NailRoleEntity GetTouchRole()
	{
		foreach (NailRoleEntity role in m_RoleList)
		{
			if (role.collider.GetHitEnable(Input.mousePosition))
			{
				return role;
			}
		}
		return null;
	}

	/// <summary>
	/// Slides the role to the middle and the others aside, and waits until they are there.
	/// </summary>
	public IEnumerator SetSelectRole(NailRoleEntity role)
	{
		m_CurRole = role;
		int selected = m_RoleList.IndexOf(role);
		for (int i = 0; i < m_RoleList.Count; i++)
		{
			LeanTween.moveLocalX(m_RoleList[i].role.gameObject, i == selected ? 0f : Mathf.Sign(i - selected) * AsideX, MoveTime);
		}
		yield return new WaitForSeconds(MoveTime);
	}

	/// <summary>
	/// The chosen role holds out her hands.
	/// </summary>
	public void ShowNail()
	{
		StartCoroutine(m_CurRole.ShowNail());
	}

	public void Clear()
	{
		foreach (NailRoleEntity role in m_RoleList)
		{
			role.Clear();
		}
		m_RoleList.Clear();
	}
}
