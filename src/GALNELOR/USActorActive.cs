/*
 * On firing, sets the owner actor active or inactive according to the active field, and does
 * nothing if there is no actor.
 */
using UnityEngine;
using WellFired;

namespace GALNELOR
{
	public class USActorActive : USSequencerEventBase
	{
		public bool active = true;

		public override void OnFireEvent()
		{
			var theActor = GetOwnerActor();
			if(theActor != null)
			{
				theActor.SetActive(active);
			}
		}
	}
}
