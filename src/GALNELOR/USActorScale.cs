/*
 * Scales an owner actor uniformly along a curve: firing saves its local scale, processing applies
 * the curve's value, and ending applies the last key's value and then restores the saved scale if
 * revertOnEnded is set.
 */
using UnityEngine;
using WellFired;

namespace GALNELOR
{
	public class USActorScale : USSequencerEventBase
	{
		private Vector3				scale;
		public AnimationCurve		scaleCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.1f, 0.2f), new Keyframe(2, 1));
		public bool					revertOnEnded = true;

		public override void OnFireEvent()
		{
			var theActor = GetOwnerActor();
			if(theActor == null)
				return;

			this.scale = theActor.transform.localScale;
		}

		public override void ProcessEvent(float deltaTime)
		{
			// A zero saved scale counts as "nothing captured", so the actor is left untouched.
			if(scale.sqrMagnitude == 0.0f)
				return;

			var theActor = GetOwnerActor();
			if(theActor == null)
				return;

			// Evaluates the curve at the passed time and clamps it at 0; with the default curve,
			// 0.1 gives a scale of (0.2, 0.2, 0.2).
			theActor.transform.localScale = Vector3.one * Mathf.Max(0, scaleCurve.Evaluate(deltaTime));
		}

		public override void EndEvent()
		{
			var theActor = GetOwnerActor();
			if(theActor == null)
				return;

			// This is the time of the last key, which is 2 for the default curve, giving scale
			// one.
			var time = scaleCurve.keys[scaleCurve.length - 1].time;
			theActor.transform.localScale = Vector3.one * Mathf.Max(0, scaleCurve.Evaluate(time));
			if(revertOnEnded)
				UndoEvent();
		}

		public override void UndoEvent()
		{
			if(scale.sqrMagnitude == 0.0f)
				return;

			var theActor = GetOwnerActor();
			if(theActor == null)
				return;

			theActor.transform.localScale = scale;
		}
	}
}
