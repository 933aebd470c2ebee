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
			var owerActor = GetOwnerActor();
			if(owerActor == null)
				return;

			// Plays only when GetAnimationState reports false, so repeated samples don't restart
			// the running action.
			if(!owerActor.GetAnimationState(actionName))
			{
				owerActor.Play(actionName);
			}
		}

		protected float		GetActionLength(string actionName)
		{
			var owerActor = GetOwnerActor();
			return owerActor.GetActionLength(actionName);
		}
	}
}
