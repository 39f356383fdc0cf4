using UnityEngine;
using ZenmeNia;

/// <summary>
/// A house on the map; it stands for the scene it leads to.
/// </summary>
public class MapHouseButton : MonoBehaviour
{
    public TallenorSceneID sceneId;
}
