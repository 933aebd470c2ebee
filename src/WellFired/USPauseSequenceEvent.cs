/*
 * Pauses the assigned sequence when fired, warning instead when none is assigned.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("Pause uSequence")]
	[USequencerEvent("Sequence/Pause uSequence")]
    [USequencerEventHideDuration]
    public class USPauseSequenceEvent : USEventBase
	{	
		public USSequencer sequence;
		public override void FireEvent()
		{
			// Logs the warning but goes on; the following check keeps Pause from running.
			if(sequence == false)
			{
				Debug.LogWarning("No sequence for USPauseSequenceEvent : " + name, this);	
			}
			
			if(sequence)
			{
				sequence.Pause();
			}
		}
		
		public override void ProcessEvent(float deltaTime)
		{
		}
	}
}
