using System;
using UnityEngine;
using WellFired;

namespace GALNELOR
{
    /// <summary>
    /// The sequences an object plays, by uniqueID. A sequence is registered before it plays, so
    /// its events see it as valid, and leaves the set when it finishes or is stopped.
    /// </summary>
    public class SequencerProcessor : Processor<int, Sequencer>
    {
        private const string kPath = "Prefabs/Sequencer/";

        private static int _nLastID;

        /// <summary>
        /// Plays a copy of the sequence asset of that name (a missing asset plays as an empty
        /// sequence) where its owner stands, facing as it faces. onLoaded gets the Sequencer before
        /// it plays; onCompleted when it reaches its end or is stopped with forceComplete.
        /// </summary>
        public void Play(string sequencerName, Action<Sequencer> onLoaded, Action<Sequencer> onCompleted)
        {
            var seqObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(kPath + sequencerName));
            if (GetOwner() != null && GetOwner().Obj != null)
            {
                seqObject.transform.position = GetOwner().Obj.transform.position;
                seqObject.transform.localScale = GetOwner().Obj.transform.localScale;
            }
            var usSequencer = seqObject.GetComponent<USSequencer>();
            if (usSequencer == null)
            {
                usSequencer = seqObject.AddComponent<USSequencer>();
            }

            var seq = new Sequencer { uniqueID = ++_nLastID, owner = GetOwner(), sequencer = usSequencer };
            usSequencer.PlaybackFinished = us =>
            {
                Remove(seq.uniqueID);
                seq.OnSequencerFinished();
                if (onCompleted != null)
                    onCompleted(seq);
                UnityEngine.Object.Destroy(seqObject);
            };

            Add(seq.uniqueID, seq);
            Messenger.Broadcast<ISequencer>(SystemEventType.EN_SEQUENCER_EVENTS, seq);
            if (onLoaded != null)
                onLoaded(seq);
            usSequencer.Play();
        }

        /// <summary>
        /// An unknown id does nothing. Without forceComplete, onCompleted is not called.
        /// </summary>
        public void Stop(int uniqueID, bool forceComplete)
        {
            Sequencer seq;
            if (!TryGetValue(uniqueID, out seq))
                return;

            Remove(uniqueID);
            seq.OnSequencerFinished(forceComplete);
            UnityEngine.Object.Destroy(seq.sequencer.gameObject);
        }

        public void StopAll()
        {
            ForEach((int id) => Stop(id, false), true);
        }
    }
}
