// Stand-in for NGUI 2.x (IgnoreTimeScale): the base of NGUI's tweens and draggables; measures unscaled frame time.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	float mRealTime = 0f;
	float mRealDelta = 0f;

	// Real (unscaled) time of the last UpdateRealTimeDelta call.
	public float realTime { get { return mRealTime; } }

	// Unscaled seconds between the last two UpdateRealTimeDelta calls (at most 1).
	public float realTimeDelta { get { return mRealDelta; } }

	protected virtual void OnEnable()
	{
		mRealTime = Time.realtimeSinceStartup;
	}

	protected float UpdateRealTimeDelta()
	{
		float rt = Time.realtimeSinceStartup;
		float delta = rt - mRealTime;
		mRealDelta = delta < 0f ? 0f : (delta > 1f ? 1f : delta);
		mRealTime = rt;
		return mRealDelta;
	}
}
