// Stand-in for the GoKit tween library (old API): TweenConfig, the chained description of a tween.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TweenConfig
{
	internal readonly List<TweenProperty> myProperties = new List<TweenProperty>();
	internal float myDelay;
	internal int myIterations = 1;
	internal LoopType myLoopType = LoopType.RestartFromBeginning;
	internal EaseType myEaseType = EaseType.Linear;
	internal bool myIsPaused;
	internal int myId;
	internal Action<AbstractTween> myOnStart;
	internal Action<AbstractTween> myOnComplete;

	public UpdateType propertyUpdateType = UpdateType.Update;

	private TweenConfig Add(TweenPropertyKind aKind, string aName, bool aIsRelative, params float[] aValue)
	{
		myProperties.Add(new TweenProperty(aKind, aName, aIsRelative, aValue));
		return this;
	}

	private static float[] Floats(Vector3 aValue)
	{
		return new float[] { aValue.x, aValue.y, aValue.z };
	}

	public TweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
	{
		return Add(TweenPropertyKind.Float, propertyName, isRelative, endValue);
	}

	public TweenConfig intProp(string propertyName, int endValue, bool isRelative = false)
	{
		return Add(TweenPropertyKind.Int, propertyName, isRelative, endValue);
	}

	public TweenConfig vector2Prop(string propertyName, Vector2 endValue, bool isRelative = false)
	{
		return Add(TweenPropertyKind.Vector2, propertyName, isRelative, endValue.x, endValue.y);
	}

	public TweenConfig vector3XProp(string propertyName, float endValue, bool isRelative = false)
	{
		return Add(TweenPropertyKind.Vector3X, propertyName, isRelative, endValue);
	}

	// Works on a Vector4 or a Color member.
	public TweenConfig vector4Prop(string propertyName, Vector4 endValue, bool isRelative = false)
	{
		return Add(TweenPropertyKind.Vector4, propertyName, isRelative, endValue.x, endValue.y, endValue.z, endValue.w);
	}

	public TweenConfig position(Vector3 endValue, bool isRelative = false)
	{
		return Add(TweenPropertyKind.Position, null, isRelative, Floats(endValue));
	}

	public TweenConfig localPosition(Vector3 endValue, bool isRelative = false)
	{
		return Add(TweenPropertyKind.LocalPosition, null, isRelative, Floats(endValue));
	}

	public TweenConfig scale(Vector3 endValue, bool isRelative = false)
	{
		return Add(TweenPropertyKind.Scale, null, isRelative, Floats(endValue));
	}

	public TweenConfig scale(float endValue, bool isRelative = false)
	{
		return Add(TweenPropertyKind.Scale, null, isRelative, endValue, endValue, endValue);
	}

	public TweenConfig localEulerAngles(Vector3 endValue, bool isRelative = false)
	{
		return Add(TweenPropertyKind.LocalEulerAngles, null, isRelative, Floats(endValue));
	}

	// GoKit's RotationTweenProperty in local space: interpolates the local Euler angles.
	public TweenConfig localRotation(Vector3 endValue, bool isRelative = false)
	{
		return Add(TweenPropertyKind.LocalEulerAngles, null, isRelative, Floats(endValue));
	}

	public TweenConfig setDelay(float seconds)
	{
		myDelay = seconds;
		return this;
	}

	public TweenConfig setEaseType(EaseType easeType)
	{
		myEaseType = easeType;
		return this;
	}

	// -1 = infinite.
	public TweenConfig setIterations(int iterations)
	{
		myIterations = iterations;
		return this;
	}

	public TweenConfig setIterations(int iterations, LoopType loopType)
	{
		myIterations = iterations;
		myLoopType = loopType;
		return this;
	}

	public TweenConfig setUpdateType(UpdateType setUpdateType)
	{
		propertyUpdateType = setUpdateType;
		return this;
	}

	public TweenConfig startPaused()
	{
		myIsPaused = true;
		return this;
	}

	public TweenConfig setId(int id)
	{
		myId = id;
		return this;
	}

	public TweenConfig onStart(Action<AbstractTween> onStart)
	{
		myOnStart = onStart;
		return this;
	}

	public TweenConfig onComplete(Action<AbstractTween> onComplete)
	{
		myOnComplete = onComplete;
		return this;
	}
}
