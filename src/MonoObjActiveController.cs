/*
 * Each frame, turns every object in ActiveObjList on or off, depending on whether Obj lies near
 * the main camera's view. Nothing changes while Obj is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonoObjActiveController : MonoBehaviour 
{

    public GameObject Obj;
    public List<GameObject> ActiveObjList = new List<GameObject>();

    /// <summary>
    /// Margin beyond each viewport edge. Viewport coordinates run from 0 to 1, so 1.0 widens the
    /// accepted range to -1 through 2.
    /// </summary>
    Vector2 _v2ViewScope = new Vector2(1.0f,1.0f); 

    public void SetActive (bool bActive) 
    {
        for (int  i = 0; i < ActiveObjList.Count; ++i)
        {
            ActiveObjList[i].SetActive(bActive);
        }
	}

    public virtual bool ManagerObjectActive()
    {
        if (Obj == null)
        {
            return false;
        }

        Vector3 vViewPoint = Camera.main.WorldToViewportPoint(Obj.transform.position);
        // With the default margin, a point at x 1.5 counts as in range and one at x 2.3 does not;
        // depth is not checked.
        if (vViewPoint.x >= -_v2ViewScope.x && vViewPoint.x <= 1.0f + _v2ViewScope.x && vViewPoint.y >= -_v2ViewScope.y && vViewPoint.y <= 1.0f + _v2ViewScope.y)
        {
            return true;   
        }
        else
        {
            return false;   
        }
    }

	// Update is called once per frame
	void Update () 
    {
        if (Obj != null)
        {
            SetActive(ManagerObjectActive());
        }
	}

    void OnDestroy()
    {
        Obj = null;
        ActiveObjList.Clear();
    }
}
