/*
 * Tags a path point object with the integer type saved with each of its waypoints.
 */
using UnityEngine;

public class SelectLevelPanelDeveloperType : MonoBehaviour {

    public int nType;
}
