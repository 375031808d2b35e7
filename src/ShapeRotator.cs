/*
 * At Start, picks one of taskRotations at random and applies it as world euler angles to the last
 * child of this transform. GetRotation returns the angles that were chosen.
 */
using UnityEngine;

public class ShapeRotator : MonoBehaviour
{
	public Vector3[] taskRotations;

	Transform shape;

	private Vector3 rotation;

	void Start()
	{
		SetRotation(gameObject);
	}

	public Vector3 GetRotation()
	{
		return rotation;
	}

	void SetRotation(GameObject s)
	{
		shape = transform.GetChild(transform.childCount - 1);

		rotation = GenerateRotation();

		if (shape != null)
			shape.eulerAngles = rotation;

		else
			Debug.LogError("Shape not found :(");
	}

	Vector3 GenerateRotation()
	{
		return taskRotations[Random.Range(0, taskRotations.Length)];
	}
}
