/*
 * Keeps the player's tutorial step in a lazily created singleton that caches the value in memory
 * and persists it in GameRecordStateModel under one key. The first read seeds the record with 0 if
 * it has no value yet. Each write saves the step, and any step above 3 also marks the first-time
 * flow as finished, which is the same test GuideOver uses.
 */
using Game;
using ZenmeNia;
public class GuideData
{
    static GuideData _instance;
    private GameRecordStateModel stateModel;
    private string RecordCurGuideKey = "CurrentGuideIndex";
    /// <summary>
    /// -1 means the step has not been loaded yet, so the next read of CurGuide fetches it from the
    /// record.
    /// </summary>
    private int curGuide = -1;
    /// <summary>
    /// Grabs the state model at first access, so TallenorRoot must be ready before Instance is used.
    /// </summary>
    private GuideData()
    {
       stateModel = TallenorRoot.GetInstance<GameRecordStateModel>();
    }

    public static GuideData Instance
    {
        get
        {
            if( _instance == null )
            {
                _instance = new GuideData();
            }
            return _instance;
        }
    }
    [Inject]
    public GameGlobalData GlobalData
    {
        get;
        set;
    }
    public int CurGuide
    {
        get
        {
            if( curGuide < 0 )
            {
                if( !stateModel.HasKey( RecordCurGuideKey ) )
                {
                    stateModel.SetData( RecordCurGuideKey , 0 );
                }
                curGuide = stateModel.GetInt( RecordCurGuideKey );
            }
            return curGuide;
        }
        set
        {
            curGuide = value;
            stateModel.SetData( RecordCurGuideKey , value );

            // For example, setting 4, or the 100 used when skipping, flags FirstTimeFlowOver,
            // while steps 0 to 3 leave it unchanged.
            if( curGuide > 3 )
            {
                TallenorRoot.GetInstance<TallenorGlobalRecordModel>().FirstTimeFlowOver = true;
            }
        }
    }

    public bool GuideOver
    {
        get
        {
            return CurGuide > 3;
        }
    }
}
