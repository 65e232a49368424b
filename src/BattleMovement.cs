/*
 * Moves and turns the attached transform over several frames with coroutines: one move runs at a
 * fixed speed, one over a given duration, and a turn runs at a fixed angular speed. Starting a
 * move or turn first stops any running one of the same kind, using the moving and rotating flags.
 * A move that reaches its end clears moving and velocity through StopMoving and then raises
 * ArrivedAtPosition; calling StopMoving directly raises nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleMovement : MonoBehaviour
{
	public bool moving { get; set; } = false;
	[SerializeField]
	private bool canMoveBackwards = false;

	public float speed = 10f;

	[SerializeField]
	private float rotationSpeed = 10f;

	/// <summary>
	/// Set only by the speed-based move, to its direction times speed; StopMoving sets it back to
	/// zero.
	/// </summary>
	public Vector3 velocity = Vector3.zero;

	private bool rotating = false;

	private Coroutine timedMove;

	public delegate void OnArrivedAtPosition();
	public event OnArrivedAtPosition ArrivedAtPosition;

	public void StopMoving()
	{
		if (moving)
		{
			// The speed move is started by name and stopped by name; the timed move takes two
			// arguments, so it is started by enumerator and stopped through its handle.
			StopCoroutine("LerpToPointSpeed");
			if (timedMove != null)
			{
				StopCoroutine(timedMove);
			}
			moving = false;
			velocity = Vector3.zero;
		}
	}

	public void StopRotating()
	{
		if (rotating)
		{
			StopCoroutine("LerpToFaceDirection");
			rotating = false;
		}
	}

	public void MoveToPosition(Vector3 position)
	{
		if (moving)
		{
			StopMoving();
		}

		StartCoroutine("LerpToPointSpeed", position);
	}

	public void MoveToPosition(Vector3 position, float time)
	{
		if (moving)
		{
			StopMoving();
		}

		timedMove = StartCoroutine(LerpToPointTime(position, time));
	}

	public void FaceDirection(Vector3 dir)
	{
		if (rotating)
		{
			StopRotating();
		}

		StartCoroutine("LerpToFaceDirection", dir);
	}

	private IEnumerator LerpToPointSpeed(Vector3 point)
	{
		moving = true;
		float dis = (point - transform.position).magnitude;
		// Duration is distance over speed, e.g. 20 units at speed 10 gives 2 seconds; when already
		// at the point the loop is skipped and arrival is raised at once.
		float timeTillPoint = dis / speed;
		float currentTime = 0f;

		Vector3 startPos = transform.position;
		velocity = (point - startPos).normalized * speed;

		while (currentTime < timeTillPoint)
		{
			currentTime += Time.deltaTime;
			// perc can go past 1 on the last frame; Vector3.Lerp clamps it, so the transform ends
			// exactly on the point.
			float perc = currentTime / timeTillPoint;
			transform.position = Vector3.Lerp(startPos, point, perc);
			yield return null;
		}

		StopMoving();
		if (ArrivedAtPosition != null)
		{
			ArrivedAtPosition();
		}
	}

	private IEnumerator LerpToPointTime(Vector3 point, float time)
	{
		moving = true;
		float currentTime = 0f;
		Vector3 startPos = transform.position;

		while (currentTime < time)
		{
			currentTime += Time.deltaTime;
			float perc = currentTime / time;
			transform.position = Vector3.Lerp(startPos, point, perc);
			yield return null;
		}

		StopMoving();
		if (ArrivedAtPosition != null)
		{
			ArrivedAtPosition();
		}
	}

	private IEnumerator LerpToFaceDirection(Vector3 dir)
	{
		rotating = true;
		Quaternion lookDir = Quaternion.LookRotation(dir.normalized, this.transform.up);
		Quaternion startDir = this.transform.rotation;
		float angle = Quaternion.Angle(lookDir, this.transform.rotation);
		// Turn time is the angle in degrees over rotationSpeed, e.g. 90 degrees at 10 takes 9
		// seconds; no event is raised when the turn ends.
		float lerpTime = angle / rotationSpeed;
		float currentTime = 0f;
		float perc = 0f;

		while (currentTime < lerpTime)
		{
			currentTime += Time.deltaTime;
			perc = currentTime / lerpTime;
			this.transform.rotation = Quaternion.Lerp(startDir, lookDir, perc);
			yield return null;
		}

		rotating = false;
	}
}
