/*
 * Holds one shared set of cover page animation entries, built on the first read of Instance: a
 * standby clip with no sound, and two camera clips with matching audio for each of three roles,
 * all set to play once.
 */
using Game;
using UnityEngine;

public class CoverPageData
{
    //TallenorAnimation
    //====================================================================
    public CCAnimationData CA_CoverPage_Standby = new CCAnimationData("com_standby", string.Empty, WrapMode.Once);
    public CCAnimationData CA_CoverPage_Role01_Pos01 = new CCAnimationData("photo_camera01", TallenorAudioID.player_Photo_camera01, WrapMode.Once);
    public CCAnimationData CA_CoverPage_Role01_Pos02 = new CCAnimationData("photo_camera02", TallenorAudioID.player_Photo_camera02, WrapMode.Once);

    /// <summary>
    /// Roles 2 and 3 use the same clip names and audio IDs as role 1, but each field is its own
    /// object.
    /// </summary>
    public CCAnimationData CA_CoverPage_Role02_Pos01 = new CCAnimationData("photo_camera01", TallenorAudioID.player_Photo_camera01, WrapMode.Once);
    public CCAnimationData CA_CoverPage_Role02_Pos02 = new CCAnimationData("photo_camera02", TallenorAudioID.player_Photo_camera02, WrapMode.Once);

    public CCAnimationData CA_CoverPage_Role03_Pos01 = new CCAnimationData("photo_camera01", TallenorAudioID.player_Photo_camera01, WrapMode.Once);
    public CCAnimationData CA_CoverPage_Role03_Pos02 = new CCAnimationData("photo_camera02", TallenorAudioID.player_Photo_camera02, WrapMode.Once);

    /// <summary>
    /// Being private, the constructor leaves Instance as the only way to get an object.
    /// </summary>
    private CoverPageData()
    {

    }

    private static CoverPageData instance = null;
    public static CoverPageData Instance
    {
        get
        {
            // The first read creates the object, and every later read returns that same one.
            if (instance == null)
            {
                instance = new CoverPageData();
            }
            return instance;
        }
    }
}
