using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("stop uSequence")]
	[USequencerEvent("Sequence/Stop uSequence")]
    [USequencerEventHideDuration]
    public class USStopSequenceEvent : USEventBase
	{	
		public USSequencer sequence;
		/// <summary>
		/// Stops the assigned sequence, or only warns when none is set.
		/// </summary>
		public override void FireEvent()
		{
			if(sequence == false)
			{
				Debug.LogWarning("No sequence for USstopSequenceEvent : " + name, this);	
			}
			
			if(sequence)
			{
	 			sequence.Stop();	
			}
		}
		
		public override void ProcessEvent(float deltaTime)
		{
		}
	}
}
