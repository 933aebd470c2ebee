/*
 * Sequencer event that drives an owner actor's named actions: Sample starts the action only when
 * the actor's animation-state check for it returns false, and subclasses can look up action
 * lengths.
 */
using UnityEngine;
using WellFired;

namespace GALNELOR
{
	public class USActionEventBase : USSequencerEventBase
	{
		public int			sortIndex = 0;
		public string		actionName = null;
		[Range(0.0f, 1.0f)]
		public float		actionTransitionPoint = 1f;

		public override void		ProcessEvent(float deltaTime)
		{

		}

		public void		Sample(string actionName, float deltaTime)
		{
			var ownerActor = GetOwnerActor();
			if(ownerActor == null)
				return;

			// Play is only called while this check is false, so repeated sampling does not keep
			// calling Play.
			if(!ownerActor.GetAnimationState(actionName))
			{
				ownerActor.Play(actionName);
			}
		}

		protected float		GetActionLength(string actionName)
		{
			var ownerActor = GetOwnerActor();
			return ownerActor.GetActionLength(actionName);
		}
	}
}
