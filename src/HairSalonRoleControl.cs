/*
 * Lays out the salon's main roles side by side, tracks which one is selected, and swaps in
 * temporary hair and water models for the blow-dry step. InitRoleList must run first. It wraps
 * each role from the global data in a HairSalonRoleEntity and fixes the left, middle and right
 * slots that SetHairState and SetSelectState later tween between. AddMoveHair and AddMoveWater
 * create the animated models that PlayBlowAnimation drives. SetSelectState puts everything back to
 * the select layout. HairSalonRoleEntity keeps each role's committed hair shape and color apart
 * from the shape being previewed, so ResetHair can restore it.
 */
using System;
using UnityEngine;
using Game;
using ZenmeNia;
using System.Collections.Generic;
using TabTale;

public class HairSalonRoleControl : GameView
{
    [Inject]
    public TallenorRoleControl roleControl { get; set; }

    [Inject]
    public GameGlobalData gameGlobalData { get; set; }

    //hair animation
    private HairMoveAnimationControl m_MoveHair;
    /// <summary>
    /// These are the animation controllers taken from the blow_hair and blow_water models. They are
    /// set only by AddMoveHair and AddMoveWater, so both of those must run before
    /// PlayBlowAnimation.
    /// </summary>
    private HairMoveAnimationControl m_MoveWater;
    /// <summary>
    /// This is the drop-water component of the blow_water model. It is null until AddMoveWater
    /// runs, and after that the same instance is kept. HeadWater exposes it so water items can hide
    /// drops by index.
    /// </summary>
    private HairSalonDyeWaterHideControl m_DropWater;
    private GameObject m_FakeHair;

    public HairSalonDyeWaterHideControl HeadWater
    {
        get
        {
            return m_DropWater;
        }
    }

    /// <summary>
    /// These are fixed slots assigned in InitRoleList. m_CurRole points at one of them, or is null
    /// before any selection.
    /// </summary>
    private HairSalonRoleEntity m_MiddleRole = null;
    private HairSalonRoleEntity m_CurRole = null;
    private List<HairSalonRoleEntity> m_RolesList = null;
    private HairSalonRoleEntity m_LeftRole = null;
    private HairSalonRoleEntity m_RightRole = null;

    [SerializeField]
    private Transform m_HairRoot;

    public HairSalonRoleEntity CurRole
    {
        get
        {
            return m_CurRole;
        }
    }

    /// <summary>
    /// MainRoleNames needs at least three entries, because the slots are filled from indices 0 to
    /// 2. Index 2 becomes the left role and index 0 the right role, and role_index numbers them 3,
    /// 2, 1 from left to right. Left and right start 0.5 units off center, turned 15 degrees toward
    /// the middle (165 and -165 against the middle's 180).
    /// </summary>
    public void InitRoleList()
    {
        int nCount = gameGlobalData.MainRoleNames.Count;
        m_RolesList = new List<HairSalonRoleEntity>();
        for (int i = 0; i < nCount; ++i)
        {
            Pair<GameRoleID, String> val = gameGlobalData.MainRoleNames[i];
            TallenorRoleEntity tallenor = roleControl.GetOrCreateMainRole(gameGlobalData.GetRoleConfigID(val.First), val.Second);
            tallenor.gameObject.SetActive(true);
            HairSalonRoleEntity roleEntity = new HairSalonRoleEntity(tallenor);
            m_RolesList.Add(roleEntity);
        }

        m_LeftRole = m_RolesList[2];
        m_MiddleRole = m_RolesList[1];
        m_RightRole = m_RolesList[0];

        m_LeftRole.role.transform.SetLocal_X(-0.5f);
        m_RightRole.role.transform.SetLocal_X(0.5f);

        m_LeftRole.role.transform.localEulerAngles = new Vector3(0.0f, 165.0f, 0.0f);
        m_MiddleRole.role.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
        m_RightRole.role.transform.localEulerAngles = new Vector3(0.0f, -165.0f, 0.0f);

        m_LeftRole.role_index = 3;
        m_MiddleRole.role_index = 2;
        m_RightRole.role_index = 1;
    }

    private void ClearCharacter()
    {
        foreach (HairSalonRoleEntity role in m_RolesList)
        {
            Destroy(role.hairParticle);
            Destroy(role.collider);
        }

        m_RolesList.Clear();
    }

    /// <summary>
    /// Replaces any earlier fake hair with a fresh blow_hair instance under m_HairRoot, then hides
    /// the current role's real hair so only the animated copy shows. CurRole must already be set.
    /// </summary>
    public void AddMoveHair()
    {
        if (m_FakeHair != null)
        {
            Destroy(m_FakeHair);
            m_FakeHair = null;
        }
        m_FakeHair = TallenorLoad.Instantiate("hair/blow_hair", m_HairRoot, TallenorLoad.TransStayOption.Non);
        m_MoveHair = m_FakeHair.GetComponent<HairMoveAnimationControl>();
        m_FakeHair.SetActive(true);
        CurRole.hariRenderer.gameObject.SetActive(false);

        // The model's own texture is read before the material is swapped. That way the copy takes
        // the role's hair material while keeping its own mesh texture.
        var skinmesh = m_FakeHair.GetComponentInChildren<SkinnedMeshRenderer>();
        var texture = skinmesh.material.GetTexture("_MainTex");
        skinmesh.material = CurRole.hariRenderer.material;
        skinmesh.material.SetTexture("_MainTex", texture);
    }

    /// <summary>
    /// The fake hair is deactivated rather than destroyed; AddMoveHair destroys it before making a
    /// new one.
    /// </summary>
    public void RemoveMoveHair()
    {
        if (m_FakeHair != null)
        {
            m_FakeHair.SetActive(false);
        }

        if (CurRole != null)
        {
            CurRole.hariRenderer.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// blow_water is instantiated only on the first call. Later calls reactivate the same object,
    /// which SetSelectState reinitializes and deactivates.
    /// </summary>
    public void AddMoveWater()
    {
        if (m_DropWater == null)
        {
            var obj = TallenorLoad.Instantiate("hair/blow_water", m_HairRoot, TallenorLoad.TransStayOption.Non);
            m_MoveWater = obj.GetComponentInChildren<HairMoveAnimationControl>();
            m_DropWater = obj.GetComponentInChildren<HairSalonDyeWaterHideControl>();
        }
        m_DropWater.gameObject.SetActive(true);
    }

    /// <summary>
    /// Starts or ends the blow motion on both models together. Any other enum value does nothing.
    /// </summary>
    public void PlayBlowAnimation(HailsalonAnimationType type)
    {
        switch(type)
        {
            case HailsalonAnimationType.Start:
                m_MoveWater.beginStart();
                m_MoveHair.beginStart();
                break;
            case HailsalonAnimationType.End:
                m_MoveWater.beginEnd();
                m_MoveHair.beginEnd();
                break;
        }
    }

    public void PlayFinishedEffect()
    {
        TallenorAudio.PlaySound(TallenorAudioID.Hair_Salon_Changing_Color, false);
        // Simulate(0) with its default restart rewinds the particle system, so Play starts the
        // burst from the beginning even if an earlier one is still running.
        m_CurRole.hairParticle.Simulate(0.0f);
        m_CurRole.hairParticle.Play();
    }

    /// <summary>
    /// Returns the first role in list order whose collider is hit at the mouse position, so index 0
    /// (the right role) wins when hits overlap. Returns null when no role is hit.
    /// </summary>
    public HairSalonRoleEntity GetTouchRole()
    {
        foreach (HairSalonRoleEntity role in m_RolesList)
        {
            if (CCCollider.GetHitEnable(role.collider, Input.mousePosition))
            {
                return role;
            }
        }

        return null;
    }

    public void SetSelectRole(HairSalonRoleEntity role)
    {
        m_CurRole = role;
        SetHairState();
    }

    /// <summary>
    /// The selected role slides to x 0 over 0.5 s, and the other two move aside to offsets of 1.2
    /// and 1.77, keeping their order. For example, choosing the left role sends the middle role to
    /// 1.2 and the right role to 1.77. Auto switching is turned off only for the two unselected
    /// roles. If m_CurRole matches none of the slots, nothing moves.
    /// </summary>
    public void SetHairState()
    {
        if (m_CurRole == m_LeftRole)
        {
            LeanTween.moveLocalX(m_LeftRole.role.gameObject, 0.0f, .5f);
            LeanTween.moveLocalX(m_MiddleRole.role.gameObject, 1.2f, .5f);
            LeanTween.moveLocalX(m_RightRole.role.gameObject, 1.77f, .5f);

            m_MiddleRole.role.Animation.SetAutoSwithEnable(false);
            m_RightRole.role.Animation.SetAutoSwithEnable(false);
        }
        else if (m_CurRole == m_MiddleRole)
        {
            LeanTween.moveLocalX(m_LeftRole.role.gameObject, -1.2f, .5f);
            LeanTween.moveLocalX(m_MiddleRole.role.gameObject, 0.0f, .5f);
            LeanTween.moveLocalX(m_RightRole.role.gameObject, 1.2f, .5f);

            m_LeftRole.role.Animation.SetAutoSwithEnable(false);
            m_RightRole.role.Animation.SetAutoSwithEnable(false);
        }
        else if (m_CurRole == m_RightRole)
        {
            LeanTween.moveLocalX(m_LeftRole.role.gameObject, -1.77f, .5f);
            LeanTween.moveLocalX(m_MiddleRole.role.gameObject, -1.2f, .5f);
            LeanTween.moveLocalX(m_RightRole.role.gameObject, 0.0f, .5f);

            m_LeftRole.role.Animation.SetAutoSwithEnable(false);
            m_MiddleRole.role.Animation.SetAutoSwithEnable(false);
        }
    }

    /// <summary>
    /// Restores the current role's committed shape without marking it updated. Shows every role's
    /// real hair and select animation, and tweens all three back to the positions and angles
    /// InitRoleList set. Fake hair is hidden, and the drop water is reinitialized and hidden.
    /// </summary>
    public void SetSelectState()
    {
        if (m_CurRole != null)
        {
            m_CurRole.SetHairShape(m_CurRole.shape_index, false);
        }

        foreach (HairSalonRoleEntity role in m_RolesList)
        {
            if (role.hariRenderer != null)
            {
                role.hariRenderer.gameObject.SetActive(true);
            }

            role.SetSelectAnimation();
        }

        LeanTween.rotateLocal(m_LeftRole.role.gameObject, new Vector3(0.0f, 165.0f, 0.0f), .5f);
        LeanTween.moveLocalX(m_LeftRole.role.gameObject, -0.5f, .5f);

        LeanTween.rotateLocal(m_MiddleRole.role.gameObject, new Vector3(0.0f, 180.0f, 0.0f), .5f);
        LeanTween.moveLocalX(m_MiddleRole.role.gameObject, 0.0f, .5f);

        LeanTween.rotateLocal(m_RightRole.role.gameObject, new Vector3(0.0f, -165.0f, 0.0f), .5f);
        LeanTween.moveLocalX(m_RightRole.role.gameObject, 0.5f, .5f);

        if (m_FakeHair != null)
        {
            m_FakeHair.SetActive(false);
        }

        if (m_DropWater != null)
        {
            m_DropWater.Init();
            m_DropWater.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns true as soon as any role has committed a hair change through SetHair, and false for
    /// an empty list.
    /// </summary>
    public bool GetSceneCompleteEnable()
    {
        bool value = false;
        foreach (HairSalonRoleEntity role in m_RolesList)
        {
            if (role.hair_updated)
            {
                value = true;
                break;
            }
        }
        return value;
    }

    /// <summary>
    /// Puts the current role's real hair back first, then restores each role's committed shape and
    /// shows its glasses again.
    /// </summary>
    public void PlayEnd()
    {
        RemoveMoveHair();
        foreach (var entity in m_RolesList)
        {
            entity.ResetHair();
        }
    }
}

/// <summary>
/// Wraps one role together with its hair state, touch collider and finish particles.
/// </summary>
public class HairSalonRoleEntity
{
    public TallenorRoleEntity role;
    public Collider collider;
    public ParticleSystem hairParticle;

    /// <summary>
    /// Set when SetHair commits a change; cleared by UpdateHairOrigin.
    /// </summary>
    public bool hair_updated = false;

    private List<string> hair_origin = null;

    /// <summary>
    /// These hold the committed shape and color. m_CurShapeIndex tracks the shape on screen, which
    /// may only be a preview.
    /// </summary>
    public int shape_index = 1;
    public int color_index = 1;

    public int role_index;

    private int m_CurShapeIndex = 1;

    public SkinnedMeshRenderer m_hariRenderer;

    /// <summary>
    /// Reads the starting shape and color from the first hair dress id. That id needs at least
    /// three underscore-separated parts, with numbers in the second and third; for example
    /// hair_003_002 gives shape 3 and color 2.
    /// </summary>
    public HairSalonRoleEntity(TallenorRoleEntity _role)
    {
        role = _role;
        hair_origin = role.Dress.GetDressIdsByCategory("hair");
        string[] strs = hair_origin[0].Split('_');
        shape_index = int.Parse(strs[1]);
        color_index = int.Parse(strs[2]);
        m_CurShapeIndex = shape_index;

        hairParticle = TallenorLoad.Instantiate<ParticleSystem>("hairParticle", role.Body.GetBone(TallenorRoleBoneID.Head), TallenorLoad.TransStayOption.Non);
        // A capsule centered at 0.82 with height 1.8 spans local y from -0.08 to 1.72.
        // GetTouchRole hit-tests against it.
        CapsuleCollider capsuleCollider = role.gameObject.AddComponent<CapsuleCollider>();
        capsuleCollider.center = new Vector3(0.0f, 0.82f, 0.0f);
        capsuleCollider.radius = 0.25f;
        capsuleCollider.height = 1.8f;
        collider = capsuleCollider;

        // Glasses stay hidden while the role is in the salon; ResetHair turns them back on.
        role.Dress.SetDressItemsActiveByCoverLayer(TallenorDressCoverLayer.Head_Glasses, false);
    }

    /// <summary>
    /// The renderer is looked up once, from the first renderer of the first hair dress item, and
    /// cached after that.
    /// </summary>
    public SkinnedMeshRenderer hariRenderer
    {
        get
        {
            if (m_hariRenderer == null)
            {
                m_hariRenderer = role.Dress.GetDressItemsByCategory("hair")[0].ItemRenderers[0];
            }

            return m_hariRenderer;
        }
    }


    /// <summary>
    /// Moves the role to the salon animator with cross-fading and auto switching on, then starts
    /// the standby clip.
    /// </summary>
    public void SetHairAnimation()
    {
        role.Animation.SetAutoSwithEnable(true);
        role.Animation.SetCrossEnable(true);
        role.Animation.SetAnimationData(new HairSalonAnimationData());
        role.Animation.SetAnimatorController("hairsalon_animator");
        role.Animation.Play("salon_standby");
    }

    /// <summary>
    /// Switches back to the makeup controller and data used on the select screen, with cross-fading
    /// off.
    /// </summary>
    public void SetSelectAnimation()
    {
        role.Animation.SetCrossEnable(false);
        role.Animation.SetAutoSwithEnable(true);
        role.Animation.SetAnimatorController("Makeup_animator");
        role.Animation.SetAnimationData(new MakeupAnimationData());
        role.Animation.Play("face_standby");
    }

    /// <summary>
    /// Skips the change when the shape on screen already matches, even if the color differs. With
    /// updateKey false the shape is only previewed, and the committed indices stay as they are.
    /// </summary>
    public void SetHairShape(int index, bool updateKey = true)
    {
        if (m_CurShapeIndex == index) return;
        SetHair(index, color_index, updateKey);
    }

    /// <summary>
    /// Always commits, applying the new color to the committed shape rather than to a previewed
    /// one.
    /// </summary>
    public void SetHairColor(int index)
    {
        SetHair(shape_index, index);
    }

    public void SetHair(int __shape_index, int __color_index, bool updateKey = true)
    {
        // The item id pads both numbers to three digits; for example shape 3 and color 12 give
        // hair_003_012.
        string hairItem = string.Format("hair_{0:D3}_{1:D3}", __shape_index, __color_index);
        role.Dress.AddDressItem(hairItem);
        m_CurShapeIndex = __shape_index;
        if (updateKey)
        {
            shape_index = __shape_index;
            color_index = __color_index;
            hair_updated = true;
        }
    }

    public void ResetHair()
    {
        SetHairShape(shape_index, false);
        role.Dress.SetDressItemsActiveByCoverLayer(TallenorDressCoverLayer.Head_Glasses, true);
    }

    /// <summary>
    /// Re-reads the hair ids and clears hair_updated, so only edits made after this call count as a
    /// change.
    /// </summary>
    public void UpdateHairOrigin()
    {
        hair_origin = role.Dress.GetDressIdsByCategory("hair");
        hair_updated = false;
    }
}
