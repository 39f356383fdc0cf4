/*
 * Component whose only member is a HairsalonCategory value set on its GameObject.
 */
using UnityEngine;

public class HairsalonCategoryTag : MonoBehaviour
{
    public HairsalonCategory category;
}
