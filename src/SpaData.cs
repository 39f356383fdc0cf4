/*
 * Holds the shared state of the spa mini-game in one lazily created object: face animation clips,
 * fixed face positions for each treatment, and progress lists that the treatment steps fill in and
 * check. Scene components publish themselves into it (the particle controller sets m_Particle in
 * its Start), and other code reaches them through the static CharacterControl and Particle
 * shortcuts. The per-step Init methods reset or refill their own data and must run before the
 * matching checks. Otherwise the data lives as long as the static instance.
 */
using System;
using System.Collections.Generic;
using ZenmeNia;
using Game;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class SpaData
{
    public CCAnimationData CA_Makeup_face_closeeyes = new CCAnimationData("face_closeeye", string.Empty, WrapMode.Once);
    public CCAnimationData CA_Makeup_face_openeyes = new CCAnimationData("face_openeye", string.Empty, WrapMode.Once);
    public CCAnimationData CA_Makeup_face_pain = new CCAnimationData("face_pain", "FG2.11", WrapMode.Once);
    public CCAnimationData CA_Makeup_face_standby = new CCAnimationData("face_standby", string.Empty, WrapMode.Once);
    public CCAnimationData CA_Makeup_face_standby_loop = new CCAnimationData("face_standby", string.Empty, WrapMode.Loop);
    public CCAnimationData CA_Makeup_face_stay = new CCAnimationData("face_stay", string.Empty, WrapMode.Loop);
    public CCAnimationData CA_Face_Still = new CCAnimationData("face_still", string.Empty, WrapMode.Loop);
    public CCAnimationData CA_Makeup_face_eyeblack_left = new CCAnimationData("face_eyeblack_left0", string.Empty, WrapMode.Once);
    public CCAnimationData CA_Makeup_face_eyeblack_right = new CCAnimationData("face_eyeblack_right0", string.Empty, WrapMode.Once);
    public CCAnimationData CA_Makeup_face_see = new CCAnimationData("face_see", "FG2.13", WrapMode.Once);
    public CCAnimationData CA_Makeup_face_hi = new CCAnimationData("face_hi", "FG2.07", WrapMode.Once);
    public CCAnimationData CA_Makeup_face_look = new CCAnimationData("face_look", "FG2.08", WrapMode.Once);
    public CCAnimationData CA_Makeup_face_happylook = new CCAnimationData("face_happylook", "FG2.06", WrapMode.Once);
    public CCAnimationData CA_Makeup_face_sing = new CCAnimationData("face_sing", "FG2.14", WrapMode.Once);

    public CCAnimationData CA_Spa_Standby = new CCAnimationData("face_standby", string.Empty, WrapMode.Once);
    public CCAnimationData CA_Spa_CloseEyes = new CCAnimationData("face_close_eye", string.Empty, WrapMode.Once);
    public CCAnimationData CA_Spa_Openeyes = new CCAnimationData("face_open_eye", string.Empty, WrapMode.Once);
    public CCAnimationData CA_Spa_Standby_Loop = new CCAnimationData("face_standby", string.Empty, WrapMode.Loop);
    public CCAnimationData CA_Spa_Interact01 = new CCAnimationData("face_interact01", string.Empty, WrapMode.Once);
    public CCAnimationData CA_Spa_Pose = new CCAnimationData("face_pose", string.Empty, WrapMode.Once);
    public CCAnimationData CA_Face_Pain = new CCAnimationData("face_pain", "voice/2.44", WrapMode.Once);
    public CCAnimationData CA_Face_Perfume = new CCAnimationData("face_perfume", "voice/2.43", WrapMode.Once);
    /// <summary>
    /// The only instance. The constructor is private, so Instance is the sole way to create it, and
    /// InitSpaData runs once for the object's lifetime.
    /// </summary>
    private static SpaData _this;

    public SpaCharacterControl m_CharacterControl;

    /// <summary>
    /// This is a game-wide drag flag. The nose strip sets it false when a drag starts, and the mask
    /// step sets it back to true once both cucumbers are removed.
    /// </summary>
    public bool canDrag = true;

    public SpaParticleControl m_Particle;

    public bool isPasteMask = false;

    public bool isSelectionStatus;

    public bool isOneFinished;

    /// <summary>
    /// These are pimple spots on the face. Every component lies between 0 and 1, and they are set
    /// once in InitSpaData.
    /// </summary>
    public Vector2[] m_PimplePos;

    /// <summary>
    /// These hold indices of pimples already handled. Add does not reject duplicates, so an index
    /// can appear twice. InitPimpleData empties both lists.
    /// </summary>
    public List<int> m_PimpleSwabData = new List<int>();

    public List<int> m_PimpleData = new List<int>();

    public SpaItemData m_PouchData;

    public SpaItemData m_ConcealerData;

    public List<Vector2> m_PaintPosList;
    private SpaData()
    {
        InitSpaData();
    }

    /// <summary>
    /// This reads through Instance, so it creates the singleton if needed. It returns null until a
    /// component assigns m_CharacterControl.
    /// </summary>
    public static SpaCharacterControl CharacterControl
    {
        get
        {
            return Instance.m_CharacterControl;
        }
    }

    public static SpaParticleControl Particle { get { return Instance.m_Particle; } }

    public static SpaData Instance
    {
        get
        {
            if (_this == null)
            {
                _this = new SpaData();
            }
            return _this;
        }
    }

    /// <summary>
    /// A new array is built on each call, listing the eight categories in a fixed order, so callers
    /// may change their copy.
    /// </summary>
    public static SpaCategory[] GetCategory()
    {
        SpaCategory[] types = new SpaCategory[] { SpaCategory.Cleanser, SpaCategory.Mask, SpaCategory.Pimple, SpaCategory.Nosestrip, SpaCategory.Steam,SpaCategory.Pouch,SpaCategory.Concealer,SpaCategory.Perfume };
        return types;
    }

    private void InitSpaData()
    {
        m_PimplePos = new[]
        {
            new Vector2(0.293f,0.4688f),
            new Vector2(0.3809f,0.4238f),
            new Vector2(0.4238f,0.5273f),
            new Vector2(0.4922f,0.5977f),
            new Vector2(0.4277f,0.7051f),
            new Vector2(0.5859f,0.4609f),
            new Vector2(0.4824f,0.3457f),
        };

        // The pouch step has two positions and the concealer step has four.
        // SpaItemData.IsAllFinished compares finished indices against these counts.
        m_PouchData = new SpaItemData(new Vector2(0.3008f, 0.5078f), new Vector2(0.627f, 0.506f));
        m_ConcealerData = new SpaItemData(new Vector2(0.2773f, 0.4648f), new Vector2(0.3203f, 0.4805f), new Vector2(0.627f, 0.457f), new Vector2(0.6797f, 0.4785f));
    }

    /// <summary>
    /// This rebuilds both lists with the same eight positions, discarding any earlier progress.
    /// IsCleaserFinished reads m_PaintPosList, so this must run before that check.
    /// </summary>
    public void InitCleanserData()
    {
        m_PaintPosList = new List<Vector2>();
        m_PaintPosList.Add(new Vector2(0.3242f, 0.7266f));
        m_PaintPosList.Add(new Vector2(0.6211f, 0.7266f));
        m_PaintPosList.Add(new Vector2(0.459f, 0.7871f));
        m_PaintPosList.Add(new Vector2(0.4668f, 0.5586f));
        m_PaintPosList.Add(new Vector2(0.2871f,0.4531f));
        m_PaintPosList.Add(new Vector2(0.6348f,0.4629f));
        m_PaintPosList.Add(new Vector2(0.377f,0.3633f));
        m_PaintPosList.Add(new Vector2(0.5566f,0.3633f));

        m_NozzlePos = new List<Vector2>();
        m_NozzlePos.Add(new Vector2(0.3242f, 0.7266f));
        m_NozzlePos.Add(new Vector2(0.6211f, 0.7266f));
        m_NozzlePos.Add(new Vector2(0.459f, 0.7871f));
        m_NozzlePos.Add(new Vector2(0.4668f, 0.5586f));
        m_NozzlePos.Add(new Vector2(0.2871f,0.4531f));
        m_NozzlePos.Add(new Vector2(0.6348f,0.4629f));
        m_NozzlePos.Add(new Vector2(0.377f,0.3633f));
        m_NozzlePos.Add(new Vector2(0.5566f,0.3633f));
    }

    public List<Vector2> m_NozzlePos;
    /// <summary>
    /// This refills the two cucumber slots. The Get methods remove entries from this list, so each
    /// slot is handed out once per init.
    /// </summary>
    public void InitMaskData()
    {
        m_CucumberPos = new List<Vector3>();
        m_CucumberPos.Add(new Vector3(-368f, 357f, 0f));
        m_CucumberPos.Add(new Vector3(-180f, 357f, 0f));
    }

    public List<Vector3> m_CucumberPos;
    /// <summary>
    /// This takes slots in list order. On an empty or uninitialised list it logs an error and
    /// returns Vector3.zero instead of throwing.
    /// </summary>
    public Vector3 GetCucumberPos()
    {
        if (m_CucumberPos == null || m_CucumberPos.Count == 0)
        {
            Debug.LogError(" GetCucumberPos null");
            return Vector3.zero;
        }

        Vector3 pos = m_CucumberPos[0];
        m_CucumberPos.RemoveAt(0);
        return pos;
    }
    /// <summary>
    /// This returns and removes the slot closest to pos. Example: with slots (-368,357) and
    /// (-180,357) and pos (-200,350), the distances are about 168 and 21, so (-180,357) is returned
    /// and one slot remains.
    /// </summary>
    public Vector3 GetCucumberNearPos(Vector3 pos)
    {
        if (m_CucumberPos == null || m_CucumberPos.Count == 0)
        {
            Debug.LogError(" GetCucumberPos null");
            return Vector3.zero;
        }
        
        int minIndex = -1;
        float minDis = 10000f;
        for (int i = 0, max = m_CucumberPos.Count; i < max; i++)
        {
            float dis = (m_CucumberPos[i] - pos).magnitude;
            if (dis<minDis)
            {
                minDis = dis;
                minIndex = i;
            }
        }

        Vector3 nearPos = m_CucumberPos[minIndex];
        m_CucumberPos.RemoveAt(minIndex);
        return nearPos;
    }

    /// <summary>
    /// Count starts at 2 after InitMaskData. This is true once a cucumber has been taken, and it
    /// stays true when both are gone.
    /// </summary>
    public bool InCucumberState()
    {
        return m_CucumberPos.Count != 2;
    }

    /// <summary>
    /// This is true only after both slots have been taken.
    /// </summary>
    public bool InCucumberFinished()
    {
        return m_CucumberPos.Count == 0;
    }

    public void InitPimpleData()
    {
        m_PimpleSwabData.Clear();
        m_PimpleData.Clear();
    }

    public void AddPimple(int index)
    {
        m_PimpleData.Add(index);
    }

    public void AddPimpleSwab(int index)
    {
        m_PimpleSwabData.Add(index);

    }

    public bool ContainsPimpleSwab(int index)
    {
        return m_PimpleSwabData.Contains(index);
    }

    public bool ContainsPimpleZhen(int index)
    {
        return m_PimpleData.Contains(index);
    }

    /// <summary>
    /// This is true once some other code has emptied m_PaintPosList. Nothing in this class removes
    /// cleanser positions.
    /// </summary>
    public bool IsCleaserFinished()
    {
        return Instance.m_PaintPosList.Count == 0;

    }
}
