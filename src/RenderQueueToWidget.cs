/// <summary>
/// RenderQueueToWidget: Add to any GO with a Renderer
/// Applies the RendererQ_Offset to the attached Widget renderQueue
/// </summary>
using UnityEngine;


[ExecuteInEditMode]
class RenderQueueToWidget : MonoBehaviour {
	
	public UIWidget Widget; //set the widget to parent, or be autoattached with GetComponent
	public int RendererQ_Offset; //query in editor inspector
	
	// Update is called once per frame
	void LateUpdate () {
		Renderer _rendererQ = GetComponent<Renderer>();
		
		//cache component
		if(Widget == null)
		{
			// Looked up once and then kept in the field.
			Widget = GetComponent<UIWidget>();
		}
		if(Widget == null || Widget.drawCall == null || _rendererQ == null)
		{
			return;
		}
		// Widget draw-call queue plus offset, for example 3000 + 2 = 3002. A total of 0 or below
		// is ignored.
		int dc_rq = Widget.drawCall.renderQueue + RendererQ_Offset;
		if(dc_rq <=0)
		{
			return;
		}
		_rendererQ.sharedMaterial.renderQueue = dc_rq;	
	}
}
