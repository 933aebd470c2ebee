/*
 * Stops the ParticleSystem on the affected object when the event fires; nothing happens per frame.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerEventHideDuration]
	[USequencerEvent("Particle System/Stop Emitter")]	
	[USequencerFriendlyName("Stop Emitter (Legacy)")]
	public class USParticleEmitterStopEvent : USEventBase
	{	
		public override void FireEvent()
		{			
			var emitter = this.AffectedObject.GetComponent<ParticleSystem>();
			// With no ParticleSystem present, the event only logs and does nothing.
			if(!emitter)
			{
				Debug.Log("Attempting to emit particles, but the object has no particleSystem USParticleEmitterStartEvent::FireEvent");
				return;
			}
			
            emitter.Stop();
		}		
		
		public override void ProcessEvent(float deltaTime)
		{
		}
	}
}
