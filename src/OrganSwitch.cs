using UnityEngine;

/// <summary>
/// A switch of the level. The hero touching it turns the platforms (ObjectMove) of DoorId on or
/// off with its KeyId; a hold switch (IsHold) turns them off again when the hero leaves it. Each
/// change opens or shuts Door, whose end (EN_DOOR_PLAY_ANIMATION) lets the camera go back to the
/// hero.
/// </summary>
public class OrganSwitch : MonoBehaviour
{
	public int DoorId;
	public int KeyId;
	public bool IsHold;
	public Transform Door;

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.CompareTag("Hero"))
		{
			Messenger.Broadcast<int, int>(SystemEventType.EN_ON_OR_OFF_ORGAN, DoorId, KeyId);
			Messenger.Broadcast<Transform>(SystemEventType.EN_DOOR_PLAY_ANIMATION, Door);
		}
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		if (IsHold && collider.CompareTag("Hero"))
		{
			Messenger.Broadcast<int, int>(SystemEventType.EN_OFF_ORGAN, DoorId, KeyId);
			Messenger.Broadcast<Transform>(SystemEventType.EN_DOOR_PLAY_ANIMATION, Door);
		}
	}
}
