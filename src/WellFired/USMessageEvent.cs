/*
 * Sequencer debug event that writes its message to the Unity console when fired and does nothing
 * per frame.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("Debug Message")]
	[USequencerEvent("Debug/Log Message")]
	[USequencerEventHideDuration]
	public class USMessageEvent : USEventBase
	{
		public	string	message = "Default Message";
	
		public override void FireEvent()
		{
			Debug.Log(message);
		}

		public override void ProcessEvent (float deltaTime)
		{

		}
	}
}
