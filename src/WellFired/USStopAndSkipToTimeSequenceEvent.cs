using UnityEngine;

namespace WellFired
{
	[USequencerEvent("Sequence/Stop And Skip")]
	[USequencerFriendlyName("Stop and Skip sequencer")]
    [USequencerEventHideDuration]
    public class USStopAndSkipToTimeSequenceEvent : USEventBase
    {	
		[SerializeField]
		USSequencer sequence = null;
		[SerializeField]
		float timeToSkipTo = 0;

		/// <summary>
		/// Stops the assigned sequence and moves its timeline to timeToSkipTo, or only warns when
		/// none is set.
		/// </summary>
		public override void FireEvent()
		{
			if(sequence == false)
			{
				Debug.LogWarning("No sequence for USstopSequenceEvent : " + name, this);	
			}
			
			if(sequence)
			{
	 			// Stopping comes before skipping so the sequence sits still at the new time
	 			// instead of playing on from it.
	 			sequence.Stop();	
				sequence.SkipTimelineTo(timeToSkipTo);
                
                //Issue fire so objects get meetimepost fire etc
                sequence.UpdateSequencer(0.0f);
			}
		}
		
		public override void ProcessEvent(float deltaTime)
		{
		}
	}
}
