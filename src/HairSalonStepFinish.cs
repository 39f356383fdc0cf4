/*
 * A Strange signal type whose dispatch carries one salon category.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using ZenmeNia;

public class HairSalonStepFinish : Signal<HairsalonCategory>
{

}
