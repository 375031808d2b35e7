/*
 * Holds a tapped rotator's rotation and index; the index is compared with the level's solution id.
 */
using UnityEngine;

public class PlayerChoice
{
	public Vector3 rotation;
	public int rotationIdx;
}
