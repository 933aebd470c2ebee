/*
 * Shared base for the game's sequencer events, linking each event to the game-side Sequencer
 * context that Setup injects. FireEvent is sealed and first checks IsSequencerValid, so subclasses
 * put their firing work in OnFireEvent. StopEvent routes to EndEvent, letting one override handle
 * both ending and stopping. The helpers collect the affected object's children, reach the owner
 * and relative actors, and start or stop actions on an actor unless the sequencer says to skip
 * them.
 */
using System;
using UnityEngine;
using WellFired;

#pragma warning disable 162

namespace GALNELOR
{

    // Base class for all Gx Sequence Events.
    [Serializable]
    [ExecuteInEditMode]
    public abstract class USSequencerEventBase : USEventBase
    {
        protected WrapMode wrapMode;
        /// <summary>
        /// Holds a placeholder until Setup assigns the shared Sequencer, so owner and relative
        /// lookups made earlier see its defaults.
        /// </summary>
        protected Sequencer sequencer = new Sequencer();
        public Transform AffectedTransform { get { return AffectedObject != null ?AffectedObject.transform : null; } }

        /// <summary>
        /// Falls back to the hero when the sequencer has no owner.
        /// </summary>
        public BaseObject Owner
        {
            get
            {
                if (sequencer.owner == null)
                {
                    return GameDataManager.Instance().Hero;
                }
                return sequencer.owner;
            }
        }

        public BaseObject Relative { get { return sequencer.relative; } }

        /// <summary>
        /// Returns null rather than an empty array when nothing is affected or there are no
        /// children; callers must check.
        /// </summary>
        public GameObject[] GetAffectedChildrenObjects()
        {
            if (AffectedObject != null && AffectedObject.transform.childCount > 0)
            {
                Transform parentTrans = AffectedObject.transform;

                int childCount = parentTrans.childCount;
                GameObject[] childGameObjects = new GameObject[childCount];
                for (int i = 0; i < childCount; ++i)
                {
                    childGameObjects[i] = parentTrans.GetChild(i).gameObject;
                }
                return childGameObjects;
            }
            return null;
        }

        public Transform[] GetAffectedChildren()
        {
            if (AffectedObject != null && AffectedObject.transform.childCount > 0)
            {
                Transform parentTrans = AffectedObject.transform;

                int childCount = parentTrans.childCount;
                Transform[] childTransforms = new Transform[childCount];
                for (int i = 0; i < childCount; ++i)
                {
                    childTransforms[i] = parentTrans.GetChild(i);
                }
                return childTransforms;
            }
            return null;
        }

        public Actor GetOwnerActor()
        {
            return Owner.actor;
        }

        public Actor GetRelativeActor()
        {
            // Unlike Owner, this has no fallback and reads relative directly.
            return sequencer.relative.actor;
        }

        /// <summary>
        /// Must run before firing so events see the right owner. The argument has to be a Sequencer
        /// or the cast throws. Each USSequencerEventBase under its sequencer object is pointed at
        /// the same instance and then gets OnSetup.
        /// </summary>
        public static void Setup(ISequencer sequencer)
        {
            Sequencer _sequencer = (Sequencer)sequencer;

            var gxEvents = _sequencer.sequencer.GetComponentsInChildren<USSequencerEventBase>();

            for (int i = 0; i < gxEvents.Length; i++)
            {
                gxEvents[i].sequencer = _sequencer;
                gxEvents[i].OnSetup(_sequencer);
            }
        }

        /// <summary>
        /// An event with no owner is always valid; one with an owner must pass
        /// SequencerModule.IsValid for that owner and uniqueID.
        /// </summary>
        public bool IsSequencerValid()
        {
            //If invalid then can't play
            if (!SequencerModule.IsValid(sequencer.owner, sequencer.uniqueID) && sequencer.owner != null)
            {
                return false;
            }
            return true;
        }

        protected virtual void OnSetup(Sequencer sequencer) { }

        /// <summary>
        /// Subclasses cannot override this; an invalid sequencer silently drops the fire.
        /// </summary>
        public sealed override void FireEvent()
        {
            if (!IsSequencerValid()) return;

            OnFireEvent();
        }

        public virtual void OnFireEvent() { }
        public override void ProcessEvent(float deltaTime) { }

        public override void EndEvent()
        {
        }

        /// <summary>
        /// StopEvent and EndEvent share one cleanup path.
        /// </summary>
        public override void StopEvent()
        {
            EndEvent();
        }

        protected bool IsSkipAction(Actor who, string actionName)
        {
            // Skips on a null actor, an empty action name, or when the sequencer's skipAction flag
            // is set.
            return who == null || string.IsNullOrEmpty(actionName) || sequencer.skipAction;
        }

        protected bool IsSkipAction(Actor who)
        {
            return who == null || sequencer.skipAction;
        }

        protected void Play(Actor who, string actionName)
        {
            if (!IsSkipAction(who, actionName))
            {
                who.Play(actionName);
            }
        }

        protected void CrossFade(Actor who, string actionName, float fadeLength)
        {
            if (!IsSkipAction(who, actionName))
            {
                who.CrossFade(actionName, fadeLength);
            }
        }

        protected void StopAction(Actor who, string actionName)
        {
            if (!IsSkipAction(who, actionName))
            {
                who.StopAction(actionName);
            }
        }
    }
}

#pragma warning restore 162
