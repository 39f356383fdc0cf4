/*
 * Shared base for draggable salon tools: on Awake it finds the role control among its parents, it
 * holds the role passed to SetRole, and it keeps a finished flag that Clear resets so a step can
 * run again.
 */
using UnityEngine;
using ZenmeNia;

public class HairSalonBaseItem : TallenorUIDragButton
{
    public RectTransform Trigger;

	protected HairSalonRoleControl m_RoleControl;

    [SerializeField]
    protected bool m_EnableDrag = true;

	protected float dragRoatationZ;

	protected bool m_Finished;

    protected TallenorRoleEntity m_Role;

	protected override void Awake ()
	{
		base.Awake ();

		m_RoleControl = GetComponentInParent<HairSalonRoleControl>();
	}

	protected override void Start ()
	{
		base.Start ();
	}

    public void SetRole(TallenorRoleEntity _role)
    {
        m_Role = _role;
    }

    public bool enableDrag{
        get{ return m_EnableDrag; }
        set{ m_EnableDrag = value; }
    }

	public virtual void Clear()
	{
		m_Finished = false;
	}
}
