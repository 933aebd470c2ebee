/*
 * Holds a single MoveParallax switch, on by default. The class has no behaviour of its own.
 */
using UnityEngine;

public class ParallaxCamera : MonoBehaviour
{
	public bool MoveParallax = true;
}
