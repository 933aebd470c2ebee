/*
 * Defines a uSequencer timeline event that, when fired, instantiates a chosen prefab at a given
 * transform's position and rotation. With no transform set, it spawns at the world origin with no
 * rotation. It hides its duration and does no per-frame work.
 */
using System;
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("Spawn Prefab")]
	[USequencerEventHideDuration]
	[USequencerEvent("Spawn/Spawn Prefab")]
	public class USSpawnPrefabEvent : USEventBase
	{
        public GameObject spawnPrefab;
        public Transform spawnTransform;

		public override void FireEvent()
		{
            // Unity's object truth test also fails for a destroyed prefab, so that case logs and
            // spawns nothing too.
            if (!spawnPrefab)
            {
                Debug.Log("Attempting to spawn a prefab, but you haven't given a prefab to the event from USSpawnPrefabEvent::FireEvent");
                return;
            }

            if (spawnTransform)
            {
                UnityEngine.Object.Instantiate(spawnPrefab, spawnTransform.position, spawnTransform.rotation);
            }
            else
            {
                UnityEngine.Object.Instantiate(spawnPrefab, Vector3.zero, Quaternion.identity);
            }
        }

		public override void ProcessEvent(float deltaTime)
		{
        }
	}
}
