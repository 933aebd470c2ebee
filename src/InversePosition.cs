/*
 * Converts the waypoints of a DOTweenPath into the local space of the path's parent and caches
 * them in vecPos, but only outside play mode.
 */
using UnityEngine;
using DG.Tweening;

public class InversePosition : MonoBehaviour {

    public DOTweenPath path;
    public Vector3[] vecPos;

	public void init () {
        
	}

    public void Inverse()  
    {
        if (!Application.isPlaying) 
        {
            if (vecPos.Length != path.wps.Count)
            {
                vecPos = new Vector3[path.wps.Count];
            }
            for (int i = 0; i < vecPos.Length; i++)
            {
                vecPos[i] = path.transform.parent.InverseTransformPoint(path.wps[i]);
            }
        }
    }
}
