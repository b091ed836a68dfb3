using UnityEngine;

/// <summary>
/// Counts its car's turns: each full turn raises OnFlipevent, dir 1 for a front flip (clockwise,
/// the car going right) and -1 for a back flip.
/// </summary>
public class CarObserver : MonoBehaviour
{
	public delegate void FlipHandler(int dir);
	public event FlipHandler OnFlipevent;

	public static float NitroForFrontFlip = 20f;
	public static float NitroForBackFlip = 10f;

	float lastAngle;
	float turned;

	void Start()
	{
		lastAngle = transform.eulerAngles.z;
	}

	void FixedUpdate()
	{
		float angle = transform.eulerAngles.z;
		turned += Mathf.DeltaAngle(lastAngle, angle);
		lastAngle = angle;

		if (Mathf.Abs(turned) >= 360)
		{
			int dir = turned < 0 ? 1 : -1;
			turned += dir * 360;
			if (OnFlipevent != null)
				OnFlipevent(dir);
		}
	}
}
