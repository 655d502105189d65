/*
 * Sets itself as the static controller and, each physics step, advances a time value by 1 /
 * timeCompeleteGame; e.g. 100 gives steps of 0.01. GetGrowSpeed returns 1 + timeStart + growSpeed
 * evaluated at that time.
 */
using UnityEngine;

public class SpeedController : MonoBehaviour
{
	public static SpeedController controller;

	public AnimationCurve growSpeed;

	[HideInInspector]
	public float timeNext;
	public float timeStart;

	float timeCurr;

	public static Vector3 scrollingSpeed = new Vector3(0, -6f, 0);
	private void Awake()
	{
		controller = this;
	}

	private void Start()
	{
		timeCurr = 0;
		timeNext = 1f / ObstacleController._static.timeCompeleteGame;
	}

	void FixedUpdate()
	{
		growTime();

	}

	public void growTime()
	{
		timeCurr += timeNext;
	}

	public float GetGrowSpeed()
	{
		return 1 + timeStart + growSpeed.Evaluate(timeCurr);
	}
}
