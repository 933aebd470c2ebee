/*
 * Calls SendMessage with the method name in action on the receiver when fired in play mode, or
 * warns when no receiver is set.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("Send Message")]
	[USequencerEvent("Signal/Send Message")]
    [USequencerEventHideDuration]
    public class USSendMessageEvent : USEventBase
	{	
		public GameObject receiver = null;
		public string action = "OnSignal";
	
		public override void FireEvent()
		{
			// In edit mode the event does nothing, so scrubbing the timeline sends no messages.
			if(!Application.isPlaying)
				return;
			
			if(receiver)
				receiver.SendMessage(action);
			else
				Debug.LogWarning(string.Format("No receiver of signal \"{0}\" on object {1} ({2})",action,name,GetType().Name), this);
		}

		public override void ProcessEvent(float deltaTime)
		{
		}
	}
}
