using Game;
using System;
using System.Collections;
using System.Collections.Generic;
using ZenmeNia;
using UnityEngine;
using TabTale;

/// <summary>
/// Background NPC walking across a UI map. Start creates a temporary role with a random outfit and
/// a matching head and body. Assigning role places the model and starts MoveFun. MoveFun slides the
/// RectTransform sideways, wrapping between -2500 and 2500 with a new random direction and new stop
/// points on each wrap. While m_CanStop is set, RoleStop pauses the walk once at each of two chosen
/// x positions per pass.
/// </summary>
public class NPCController : GameView
{
    private RectTransform m_RT;
    private CCCharacterAnimation mCharacterAnim;
    [SerializeField]
    private GameObject m_StopPosParent;
    /// <summary>
    /// Only the local x of each stop point is used.
    /// </summary>
    private Transform[] mStopPos;
    private CCAnimationData mCurAnimData;


    public MapWalkStatus m_WalkStatus;

    public bool m_MoveRight = true;
    public bool m_CanStop = true;
    /// <summary>
    /// The speed is in units per second because it is multiplied by deltaTime. At 80, crossing the
    /// 5000-unit span takes about 62.5 seconds.
    /// </summary>
    private float mSpeed = 80.0f;
    private TallenorRoleEntity mRole;
    private TallenorRoleDress mCharacterDress;

    public int m_BagCount = 1;
    private float mLeftPos = -2500f;
    private float mRightPos = 2500f;
    [SerializeField]
    private int NpcIndex;

    private static float speed = 100;

    /// <summary>
    /// The two stop x positions for the current pass, each with a flag so it fires only once until
    /// the next wrap.
    /// </summary>
    private float mPos1;
    private bool mPos1Used;
    private float mPos2;
    private bool mPos2Used;
    private List<GameObject> mBags;

    [Inject]
    public TallenorRoleControl roleControl
    {
        get;
        set;
    }

    [Inject]
    public GameGlobalData gameGlobalData
    {
        get;
        set;
    }

    public TallenorRoleEntity role
    {
        get
        {
            return mRole;
        }

        set
        {
            mRole = value;
            // Yaw 90 matches the rightward facing that RandomDirection sets.
            mRole.transform.localPosition = new Vector3(0, -90, -90);
            mRole.transform.localEulerAngles = Vector3.up * 90;
            mRole.transform.localScale = Vector3.one * 100;
            // InitCtrl reads the role's Animation and Dress, so mRole must be assigned first.
            InitPlay();
            InitCtrl();
        }
    }

    protected override void Start()
    {
        base.Start();
        InitCharacter();
    }

    private void InitCharacter()
    {
        string tName = "Npc" + NpcIndex.ToString();
        // The role is parented to this transform, so moving m_RT carries the model with it.
        TallenorRoleEntity tRole = roleControl.CreateTempRole( gameGlobalData.GetRoleConfigID( GameRoleID.Marry ), tName, transform);
        tRole.Animation.SetAnimatorController("npcwalkanim");
        tRole.Animation.Play("com_walk");
        tRole.Shadow.ShadowAnglesInLocalSpace = false;
        tRole.Shadow.ShadowAngles = new Vector3( -14 , 0 , 0);

        RandomAllAsset(tRole);
        role = tRole;

    }
    private void InitCtrl()
    {
        mStopPos = m_StopPosParent.GetComponentsInImmediateChildren<Transform>();
        if (null == mCharacterAnim)
        {
            mCharacterAnim = mRole.Animation;
        }
        if (null == mCharacterDress)
        {
            mCharacterDress = mRole.Dress;
        }
        m_RT = gameObject.GetComponent<RectTransform>();
        // ResetStopStatus needs mStopPos, and RandomDirection needs mRole, both set above.
        ResetStopStatus();
        RandomDirection();
        StartCoroutine(MoveFun());
    }
    private IEnumerator MoveFun()
    {
        while (true)
        {
            if (m_MoveRight)
            {
                m_RT.localPosition += Vector3.right * mSpeed * Time.deltaTime;
                if (m_RT.localPosition.x > mRightPos)
                {
                    ResetStopStatus();
                    RandomDirection();
                    // After a wrap the NPC re-enters from the edge that matches its new direction.
                    // For example, if it picks left after passing 2500, it restarts at 2500.
                    if (m_MoveRight)
                    {
                        m_RT.localPosition = new Vector3(mLeftPos, m_RT.localPosition.y, m_RT.localPosition.z);
                    }
                    else
                    {
                        m_RT.localPosition = new Vector3(mRightPos, m_RT.localPosition.y, m_RT.localPosition.z);
                    }
                }
            }
            else
            {
                m_RT.localPosition -= Vector3.right * mSpeed * Time.deltaTime;
                if (m_RT.localPosition.x < mLeftPos)
                {
                    ResetStopStatus();
                    RandomDirection();
                    if (m_MoveRight)
                    {
                        m_RT.localPosition = new Vector3(mLeftPos, m_RT.localPosition.y, m_RT.localPosition.z);
                    }
                    else
                    {
                        m_RT.localPosition = new Vector3(mRightPos, m_RT.localPosition.y, m_RT.localPosition.z);
                    }
                }
            }
            if (m_CanStop)
            {
                // Yielding on the nested coroutine freezes movement until any stop pause has
                // finished.
                yield return StartCoroutine(RoleStop());
            }
            // Waits once per frame, so each loop moves the NPC by one frame's worth of distance.
            yield return new WaitForEndOfFrame();
        }
    }
    private void ResetStopStatus()
    {
        // With no stop points, the previous positions and used flags are left as they were.
        if (mStopPos.Length <= 0)
        {
            return;
        }
        mPos1Used = false;
        mPos2Used = false;
        int tIndex = UnityEngine.Random.Range(0, mStopPos.Length);
        mPos1 = mStopPos[tIndex].localPosition.x;
        // The second stop is three entries after the first, wrapping around. For example, with 5
        // points, index 3 gives (3+3)%5 = 1.
        int tIndex2 = (tIndex + 3) % mStopPos.Length;
        mPos2 = mStopPos[tIndex2].localPosition.x;
    }
    private IEnumerator RoleStop()
    {
        if (!m_CanStop)
        {
            yield break;
        }
        if (!mPos1Used)
        {
            // A stop fires when the NPC is within 1 unit of the stop x.
            if (Mathf.Abs(transform.localPosition.x - mPos1) < 1f)
            {
                mPos1Used = true;
                yield return StartCoroutine(RoleStopAnim());
                // Ending here means one check handles at most one stop.
                yield break;
            }
        }
        if (!mPos2Used)
        {
            if (Mathf.Abs(transform.localPosition.x - mPos2) < 1f)
            {
                mPos2Used = true;
                yield return StartCoroutine(RoleStopAnim());
            }
        }
    }
    private IEnumerator RoleStopAnim()
    {
        List<Vector3> mBagOrignPos = new List<Vector3>();
        List<Vector3> mBagOrignAngle = new List<Vector3>();

        // Saves the walking yaw, then turns to yaw 0 over 0.3 s and idles for a random 2 to 4
        // seconds.
        float tOriginy = mRole.transform.localEulerAngles.y;
        CCAction.RotateToY(mRole.gameObject, 0, 0.3f);
        role.Animation.Play( "com_standby" );
        yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 4f));
        CCAction.RotateToY(mRole.gameObject, tOriginy, 0.3f);
        role.Animation.Play( "com_walk" );
        // Gives the 0.3 s turn back time to finish before walking resumes.
        yield return new WaitForSeconds(0.3f);
    }
    private void RandomDirection()
    {
        m_MoveRight = CCTool.RandomBool;
        if (m_MoveRight)
        {
            mRole.transform.localEulerAngles = Vector3.up * 90;
        }
        else
        {
            // -90 faces left, the mirror of the 90 used for moving right.
            mRole.transform.localEulerAngles = Vector3.down * 90;
        }
    }

    private void InitPlay()
    {
       
    }

    [Inject]
    public TallenorAssetControl AssetControl
    {
        get;
        set;
    }
	//随机生成模型
    private void RandomAllAsset( TallenorRoleEntity pRole )
    {
        TallenorAssetConfigHolder holder = AssetControl.ConfigHolder; 
        
       
		/*Random Dress or Topbottom*/
        bool tHasDress = UnityEngine.Random.Range( 0, 2 ) == 0;
        if( tHasDress )
        {
			/*Random Dress*/
            TallenorDressItemHolder tItem = holder.GetCategoryHolder( "dress" ).itemHolders.GetRandomItem();
            pRole.Dress.AddDressItem( tItem.id , null );
        }
        else
        {
			/*Random Top*/
            TallenorDressItemHolder tItem = holder.GetCategoryHolder( "top" ).itemHolders.GetRandomItem();
            pRole.Dress.AddDressItem( tItem.id , null );

			/*Random Bottom*/
            tItem = holder.GetCategoryHolder( "bottom" ).itemHolders.GetRandomItem();
            pRole.Dress.AddDressItem( tItem.id , null );
        }
		/*Random Shoes*/
        var dressItem = holder.GetCategoryHolder( "shoes" ).itemHolders.GetRandomItem();
        pRole.Dress.AddDressItem( dressItem.id , null );
    
		/*Random Sock*/
        dressItem = holder.GetCategoryHolder( "stockings" ).itemHolders.GetRandomItem();
        pRole.Dress.AddDressItem( dressItem.id , null );

		/*Random Acccessories*/
        dressItem = holder.GetCategoryHolder( "accessories" ).itemHolders.GetRandomItem();
        pRole.Dress.AddDressItem( dressItem.id , null );

		/*Random Hair orHat*/
        dressItem = holder.GetCategoryHolder( "hair" ).itemHolders.GetRandomItem();
        pRole.Dress.AddDressItem( dressItem.id , null );

        // The int overload of Range gives 1 to 5. For example, 3 produces "head_003" and
        // "body_003", so the head and body always share one number.
        int i = UnityEngine.Random.Range( 1 , 6 );
        pRole.Dress.AddDressItem( string.Format( "head_{0:D3}" , i ) , null );
        pRole.Dress.AddDressItem( string.Format( "body_{0:D3}" , i ) , null );
    }
}
