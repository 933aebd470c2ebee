/// <summary>
/// RenderQueueToMesh: Add to any GO with a MeshRenderer
/// Applies the RendererQ_Offset as the renderQueue of the shared material
/// </summary>
using UnityEngine;


[ExecuteInEditMode]
class RenderQueueToMesh : MonoBehaviour {
	
	public int RendererQ_Offset; //query in editor inspector
	
	// Update is called once per frame
	void LateUpdate () {
		MeshRenderer _rendererQ = GetComponent<MeshRenderer>();
		if(_rendererQ == null)
		{
			return;
		}
		// The value is applied as the absolute queue. A value of 0 or below leaves the material
		// unchanged.
		int dc_rq = RendererQ_Offset;
		if(dc_rq <=0)
		{
			return;
		}
		// Changes the shared material, so every renderer using it is affected, and in edit mode
		// the asset itself changes.
		_rendererQ.sharedMaterial.renderQueue = dc_rq;	
	}
}
