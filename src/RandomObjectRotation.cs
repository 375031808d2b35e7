/*
 * Spins the object around its local y axis at a speed and direction picked at random in Start. It
 * holds still while the attached ObjectSpinController reports isRotating.
 */
using UnityEngine;

public class RandomObjectRotation : MonoBehaviour
{
	public float rotationSpeedMin;
	public float rotationSpeedMax;

	private float rotationSpeed;
	private float yAngle;
	private float randomDirection;

	private Vector3 currentMousePos;
	private Vector3 lastMousePos;

	private ObjectSpinController spinController;

	void Start()
	{
		yAngle = transform.localEulerAngles.y;
		randomDirection = (Random.value < 0.5f) ? -1f : 1f;
		rotationSpeed = Random.Range(rotationSpeedMin, rotationSpeedMax);
		spinController = GetComponent<ObjectSpinController>();
	}

	void Update()
	{
		// Rotate random only if the object is not dragged;
		if (!spinController.isRotating)
		{
			yAngle += Time.deltaTime * rotationSpeed * randomDirection;
			transform.localRotation = Quaternion.Euler(new Vector3(transform.localEulerAngles.x, yAngle, transform.localEulerAngles.z));
		}
		else
		{
			// Following the angle during a drag lets the idle spin continue from where the drag
			// left the object, instead of snapping back.
			yAngle = transform.localEulerAngles.y;
		}
	}
}
