/*
 * Sequencer event that halts the affected object's AudioSource at the moment it fires and does no
 * per-frame work afterwards.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("Stop Audio")]
	[USequencerEventHideDuration]
	[USequencerEvent("Audio/Stop Audio")]
	public class USStopAudioEvent : USEventBase
	{
		/// <summary>
		/// Stops the AffectedObject's AudioSource; a missing object or AudioSource only logs and
		/// returns.
		/// </summary>
		public override void FireEvent()
		{
			if(!AffectedObject)
			{
				Debug.Log("USSequencer is trying to play an audio clip, but you didn't give it Audio To Play from USPlayAudioEvent::FireEvent");
				return;
			}

			// If the object carries several AudioSource components, GetComponent returns only one
			// of them, so the others keep playing.
			var audioSource = AffectedObject.GetComponent<AudioSource>();
			if(!audioSource)
			{
				Debug.Log("USSequencer is trying to play an audio source, but the GameObject doesn't contain an AudioClip from USPlayAudioEvent::FireEvent");
				return;
			}

			audioSource.Stop();
		}

		/// <summary>
		/// Left empty because the whole effect happens in FireEvent.
		/// </summary>
		public override void ProcessEvent(float deltaTime)
		{

		}
	}
}
