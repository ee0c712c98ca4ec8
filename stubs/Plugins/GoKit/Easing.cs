// Stand-in for the GoKit tween library: the easing curves, as functions of normalised time (0..1 -> 0..1).
using System;

internal static class Easing
{
	public static float Ease(EaseType aType, float aT)
	{
		switch (aType)
		{
			case EaseType.SineInOut: return -0.5f * ((float)Math.Cos(Math.PI * aT) - 1f);
			case EaseType.EaseOutSine: return (float)Math.Sin(aT * Math.PI / 2);
			case EaseType.QuadInOut: return aT < 0.5f ? 2f * aT * aT : -1f + (4f - 2f * aT) * aT;
			case EaseType.EaseInQuad: return aT * aT;
			case EaseType.EaseOutQuad: return aT * (2f - aT);
			case EaseType.EaseInCubic: return aT * aT * aT;
			case EaseType.CubicOut: { float lT = aT - 1f; return lT * lT * lT + 1f; }
			case EaseType.ExpoIn: return aT <= 0f ? 0f : (float)Math.Pow(2, 10 * (aT - 1));
			case EaseType.ExpoOut:
			case EaseType.EaseOutExpo: return aT >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * aT);
			case EaseType.ExpoInOut:
			case EaseType.EaseInOutExpo:
				if (aT <= 0f) return 0f;
				if (aT >= 1f) return 1f;
				return aT < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * aT - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * aT + 10);
			case EaseType.ElasticOut:
			{
				if (aT <= 0f) return 0f;
				if (aT >= 1f) return 1f;
				const float lPeriod = 0.3f;
				return (float)(Math.Pow(2, -10 * aT) * Math.Sin((aT - lPeriod / 4f) * (2 * Math.PI) / lPeriod)) + 1f;
			}
			case EaseType.BackIn:
			case EaseType.easingFunctionInBack:
			{
				const float lOvershoot = 1.70158f;
				return aT * aT * ((lOvershoot + 1f) * aT - lOvershoot);
			}
			case EaseType.EaseOutBounce: return BounceOut(aT);
			default: return aT; // Linear, linear, easingFunction (GoKit's default ease is Linear)
		}
	}

	private static float BounceOut(float aT)
	{
		if (aT < 1f / 2.75f) return 7.5625f * aT * aT;
		if (aT < 2f / 2.75f) { aT -= 1.5f / 2.75f; return 7.5625f * aT * aT + 0.75f; }
		if (aT < 2.5f / 2.75f) { aT -= 2.25f / 2.75f; return 7.5625f * aT * aT + 0.9375f; }
		aT -= 2.625f / 2.75f;
		return 7.5625f * aT * aT + 0.984375f;
	}
}
