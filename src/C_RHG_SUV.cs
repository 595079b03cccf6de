/*
 * Moves an SUV body forward under script control between named trigger volumes, and hands it to an
 * Animator the rest of the time. SUV_START turns the Animator off and starts translation along the
 * body's local forward. SUV_FINISH stops it, disables that trigger and snaps the body back to
 * StartPosition, which is recaptured on Start, OnEnable and OnDisable.
 */
using UnityEngine;

public class C_RHG_SUV : MonoBehaviour {
	[Header("Parts")]
	public Animator CarAnimator;

	public Transform CarBody;
	public Transform FL_Wheel;
	public Transform FR_Wheel;
	public Transform RL_Wheel;
	public Transform RR_Wheel;

	[Header("Target")]
	public Vector3 StartPosition;

	public bool Active = true;
	public bool RotateWheels = true;

	[Header("Settings")]
	[Range(.01f, 180f)] public float MoveSpeed = 5f;
	[Range(1f, 1000f)] public float WheelSpeed = 5f;

	private void OnDisable()
	{
		Active = false;
		CarAnimator.enabled = true;
		StartPosition = CarBody.position;
	}

	private void OnEnable()
	{
		Active = false;
		CarAnimator.enabled = true;
		StartPosition = CarBody.position;
	}

	private void Start()
	{
		Active = false;
		CarAnimator.enabled = true;
		StartPosition = CarBody.position;
	}

	void FixedUpdate () 
	{
		if (RotateWheels)
		{
			// Wheels spin whether or not Active is set, at WheelSpeed degrees per second.
			FL_Wheel.Rotate(Vector3.right, WheelSpeed * Time.fixedDeltaTime);
			FR_Wheel.Rotate(Vector3.right, WheelSpeed * Time.fixedDeltaTime);
			RL_Wheel.Rotate(Vector3.right, WheelSpeed * Time.fixedDeltaTime);
			RR_Wheel.Rotate(Vector3.right, WheelSpeed * Time.fixedDeltaTime);
		}

		if (!Active) return;

		CarBody.Translate(Vector3.forward * MoveSpeed * Time.fixedDeltaTime);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "SUV_START")
		{
			CarAnimator.enabled = false;
			Active = true;
		}

		if (other.name == "SUV_FINISH")
		{
			Active = false;
			other.enabled = false;
			CarBody.position = StartPosition;
			CarAnimator.enabled = true;
		}
		if (other.name == "SUV_END")
		{
			// Only the position resets here; Active keeps its value, so a moving car carries on
			// driving from StartPosition.
			CarBody.position = StartPosition;
		}
	}
}
