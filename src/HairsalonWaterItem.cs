/*
 * Handles one patch of the hair-wash overlay, moved through three stages by repeated calls with a
 * touch position. First foam appears, then the foam is rinsed to show water, then the water is
 * wiped away. Each stage needs the touch to stay near the item for a total time summed from
 * Time.deltaTime, and a flag stops each stage from firing twice. Init returns all flags, timers
 * and tweens to the start.
 */
using System;
using TabTale;
using ZenmeNia;
using Game;
using UnityEngine;
using UnityEngine.UI;
public class HairsalonWaterItem : GameView
{
    /// <summary>
    /// These are the seconds of in-range time each stage needs.
    /// </summary>
    private const float showPaoNeedTime = 0.3f;
    private const float clearPaoNeedTime = 0.3f;
    private const float clearWaterNeedTime = 0.8f;

    private RectTransform rect;
    public Image m_pao;
    public Image m_water;
    private RectTransform m_paoRect;
    private RectTransform m_waterRect;

    /// <summary>
    /// Returned through ClearWaterHit so the matching drop on the head model can be hidden.
    /// </summary>
    public int index;

    [HideInInspector]
    public bool hasShowPao = false;

    private bool hasShowWater = false;

    private bool hasClearWater = false;

    private float showPaotime = 0.0f;

    private float clearPaotime = 0.0f;

    private float clearWatertime = 0.0f;

    private bool waterInShake = false;

    /// <summary>
    /// The ping-pong shake tween on the water image. It is created on the first wipe, then paused
    /// and resumed after that.
    /// </summary>
    private LTDescr m_Action = null;

    private int m_ShampooID = 0;

    private HairSalonDropWaterControl m_DropWater = null;

    protected override void Start()
    {
        base.Start();
        rect = GetComponent<RectTransform>();
        m_paoRect = m_pao.GetComponent<RectTransform>();
        m_waterRect = m_water.GetComponent<RectTransform>();
    }

    public void Init()
    {
        hasShowPao = false;
        hasShowWater = false;
        hasClearWater = false;
        showPaotime = 0.0f;
        clearPaotime = 0.0f;
        clearWatertime = 0.0f;
        waterInShake = false;

        m_pao.gameObject.SetActive(true);
        m_water.gameObject.SetActive(true);

        LeanTween.cancel(m_pao.gameObject);
        LeanTween.cancel(m_water.gameObject);
        m_Action = null;
        CCTool.SetImageAlpha(m_pao, 0.0f);
        CCTool.SetImageAlpha(m_water, 0.0f);

        if (m_DropWater != null)
        {
            Destroy(m_DropWater.gameObject);
        }
    }

    /// <summary>
    /// Time adds up only while the touch is in range and is not reset when the touch leaves, so
    /// three 0.1 s frames spread over several swipes show the foam. Once shown, the item scales up
    /// from zero and the foam fades in over 1 s.
    /// </summary>
    public void ShowPaoHit(Vector3 position, int shampooID, Action onComplete)
    {
        if (hasShowPao)
        {
            return;
        }

        if (!IsInRect(position, 1.0f, 0.3f))
        {
            return;
        }

        SetShampooID(shampooID);

        showPaotime += Time.deltaTime;
        if (showPaotime >= showPaoNeedTime)
        {
            hasShowPao = true;
            rect.localScale = Vector3.zero;
            LeanTween.scale(this.gameObject, Vector3.one, 1.0f).setEase(LeanTweenType.easeOutBack);
            LeanTween.alpha(m_paoRect, 1.0f, 1.0f).setOnComplete(onComplete);
            TallenorAudio.PlaySound(TallenorAudioID.Hair_Salon_Shampoo);
        }
    }

    /// <summary>
    /// Uses a tighter 0.4 by 0.4 range. onComplete runs after the water has faded in and the foam
    /// object is turned off.
    /// </summary>
    public void ClearPaoHit(Vector3 position, Action onComplete)
    {
        if (hasShowWater)
        {
            return;
        }
        if (!IsInRect(position, 0.4f, 0.4f))
        {
            return;
        }

        clearPaotime += Time.deltaTime;
        if (clearPaotime >= clearPaoNeedTime)
        {
            hasShowWater = true;
            LeanTween.alpha(m_paoRect, 0.0f, 1.0f);
            LeanTween.alpha(m_waterRect, 1.0f, 1.0f).setOnComplete(() =>
            {
                m_pao.gameObject.SetActive(false);
                if (onComplete != null)
                {
                    onComplete();
                }
            });
        }
    }

    /// <summary>
    /// remove_index stays -1 except on the call where wipe time reaches 0.8 s, which returns the
    /// item's index. The fade-out and onClear follow one second later.
    /// </summary>
    public void ClearWaterHit(Vector3 position, out int remove_index, Action onClear)
    {
        remove_index = -1;
        if (hasClearWater)
        {
            return;
        }

        if (Mathf.Abs(rect.position.x - position.x) < 0.25f && rect.position.y - position.y < 0.25f)
        {
            clearWatertime += Time.deltaTime;
            // The shake starts when the touch enters range and pauses when it leaves, resuming the
            // same tween instead of making a new one.
            if (!waterInShake)
            {
                waterInShake = true;
                if (m_Action == null)
                {
                    m_Action = LeanTween.moveLocalX(m_water.gameObject, 24.0f, .5f).setLoopPingPong();
                }
                else
                {
                    LeanTween.resume(m_Action.uniqueId);
                }
            }

            if (clearWatertime >= clearWaterNeedTime)
            {
                hasClearWater = true;
                LeanTween.alpha(m_waterRect, 0.0f, 1.0f).onComplete = () =>
                {
                    clearWaterComplete();
                    if (onClear != null)
                    {
                        onClear();
                    }
                };
                remove_index = index;
            }
        }
        else
        {
            if (waterInShake)
            {
                waterInShake = false;
                LeanTween.pause(m_Action.uniqueId);
            }
        }
    }


    public void StopWaterShake()
    {
        if (waterInShake)
        {
            waterInShake = false;
            if (m_Action != null)
            {
                LeanTween.pause(m_Action.uniqueId);
            }
        }
    }

    /// <summary>
    /// Runs once the water has faded out. It removes the drop water and ends the shake for good.
    /// </summary>
    private void clearWaterComplete()
    {
        RemoveDropWater();
        LeanTween.cancel(m_water.gameObject);
        m_Action = null;
        waterInShake = false;
    }

    /// <summary>
    /// The horizontal distance must be under x. The vertical test is signed: it passes whenever the
    /// trigger is less than y below the item's center, however far above it is. With the item at
    /// (0, 0), x 1.0 and y 0.3, a trigger at (0.5, 2) passes and one at (0.5, -0.5) fails.
    /// </summary>
    private bool IsInRect(Vector3 trigger, float x, float y)
    {
        if (Mathf.Abs(rect.position.x - trigger.x) < x)
        {
            if (rect.position.y - trigger.y < y)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The sprite changes only when the id changes. Ids other than 1 and 2 are stored but leave the
    /// sprite as it was.
    /// </summary>
    private void SetShampooID(int shampooID)
    {
        if (m_ShampooID == shampooID) return;
        m_ShampooID = shampooID;
        if (shampooID == 1)
        {
            TallenorSprite.SetSprite(m_pao, "water/foam_001", false);
        }
        else if (shampooID == 2)
        {
            TallenorSprite.SetSprite(m_pao, "water/foam_002", false);
        }
    }

    /// <summary>
    /// Each drop gets a random hzTime between 1.5 and 3.0, so items get different values.
    /// </summary>
    public void AddDropWater()
    {
        m_DropWater = TallenorLoad.Instantiate<HairSalonDropWaterControl>("hair/drop_water", m_waterRect, TallenorLoad.TransStayOption.Non);
        m_DropWater.hzTime = UnityEngine.Random.Range(1.5f, 3.0f);
    }

    public void RemoveDropWater()
    {
        Destroy(m_DropWater.gameObject);
        m_DropWater = null;
    }
}
