/*
 * Per-rotator values that are copied into a PlayerChoice when the rotator is tapped.
 */
using UnityEngine;

public class RotatorData : MonoBehaviour
{
	public Vector3 rotation;
	public int rotationIdx;
}
