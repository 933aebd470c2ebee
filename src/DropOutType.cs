/*
 * Marks a child for drop-out export; its ID becomes the saved entry id.
 */
using UnityEngine;

[AddComponentMenu("MapEdit/DropOutType")]
public class DropOutType : MonoBehaviour
{
    public int ID;
    public AIType Type = AIType.Goods;
}
