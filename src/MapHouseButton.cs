using UnityEngine;
using ZenmeNia;

/// <summary>
/// A house on the map; it stands for the scene it leads to, and its click goes to the map's scene.
/// </summary>
public class MapHouseButton : TallenorUINormalButton
{
    public TallenorSceneID sceneId;
}
