/*
 * While m_SceneID is locked, shows the time left until CovershootRecordData's unlock time as
 * HH:MM:SS and refreshes it once per second. When the time runs out, it calls
 * OnFinishTimeCountDown and dispatches the store update signal. OnSceneFree handles that signal
 * and destroys the view once the scene is unlocked. If the scene is already unlocked when
 * listeners are added, the view destroys itself at once.
 */
using System.Collections;
using System.Collections.Generic;
using Game;
using TabTale;
using UnityEngine;
using ZenmeNia;
using UnityEngine.UI;
using System;


public class MapGiftCountTimeView : GameView
{
    [SerializeField]
    private Text m_CountTimeText;
    static Action sAction;
    /// <summary>
    /// An empty default delegate lets TimeCount call it without a null check.
    /// </summary>
    public Action OnFinishTimeCountDown = () => { };
    [SerializeField]
    private TallenorSceneID m_SceneID = TallenorSceneID.CoverShoot;
    [Inject]
    public GameGlobalData GlobalData { get; set; }
    [Inject]
    public TallenorStoreUpdateStateSignal storeUpdateStateSignal { get; set; }
    protected override void AddListeners()
    {
        Init();
        storeUpdateStateSignal.AddListener( OnSceneFree );
        base.AddListeners();
    }

    protected override void RemoveListeners()
    {
        storeUpdateStateSignal.RemoveListener( OnSceneFree );
        base.RemoveListeners();
    }

    public void Init()
    {
        if( GlobalData.IsSceneLock( m_SceneID ) )
        {
            // The coroutine is started by name so that StopCoroutine("TimeCount") in OnSceneFree
            // can stop it.
            StartCoroutine( "TimeCount" );
        }
        else
        {
            Destroy( gameObject );
        }
    }
    private IEnumerator TimeCount()
    {
        if( m_CountTimeText == null )
        {
            yield break;
        }
        DateTime tUnlockTime = CovershootRecordData.Instance.GetUnlockTime();
        while( true )
        {
            // Example: unlock at 10:00:00 and now at 09:58:30 gives 90 seconds, shown as
            // "00:01:30".
            var remainingTime = tUnlockTime - DateTime.Now;
            Debug.LogError( remainingTime.TotalSeconds );
            if( remainingTime.TotalSeconds <= 0.0f )
            {
                OnFinishTimeCountDown();
                // This dispatch also reaches this view's own OnSceneFree, which removes the view
                // if the scene now reports as unlocked.
                storeUpdateStateSignal.Dispatch();
                yield break;
            }
            string timeText = string.Format( "{0:D2}:{1:D2}:{2:D2}" , remainingTime.Hours , remainingTime.Minutes , remainingTime.Seconds );
            m_CountTimeText.text = timeText;
            yield return new WaitForSeconds( 1f );
        }
    }

    private void OnSceneFree()
    {
        if( !GlobalData.IsSceneLock( m_SceneID ) )
        {
            storeUpdateStateSignal.RemoveListener( OnSceneFree );
            StopCoroutine( "TimeCount" );
            if( gameObject != null )
            {
                Destroy( gameObject );
            }
        }
    }
}
