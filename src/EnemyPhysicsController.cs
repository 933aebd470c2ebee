using UnityEngine;

/// <summary>
/// How an enemy of the level moves, set on its prefab; NinjaFrogProjectile reads it.
/// </summary>
public class EnemyPhysicsController : MonoBehaviour
{
	public Type_Move MoveType;
}

public enum Type_Move
{
	JUMPMOVEMENT,
	VERTICALMOVEMENT,
}
