using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The parts of a role's model: its bones and its face renderers.
	/// </summary>
	public class TallenorRoleBody
	{
		private readonly Transform m_Model;

		public TallenorRoleBody(Transform model)
		{
			m_Model = model;
		}

		public Transform GetBone(TallenorRoleBoneID bone)
		{
			return m_Model.Find("Bip001 " + bone);
		}

		public Renderer GetRenderer(TallenorRoleRendererID id)
		{
			return m_Model.Find(id.ToString().ToLower()).GetComponent<SkinnedMeshRenderer>();
		}
	}
}
