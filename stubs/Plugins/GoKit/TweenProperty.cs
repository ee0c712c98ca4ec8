// Stand-in for the GoKit tween library: one tweened property (a Transform property, or a named
// field/property of the target found by reflection). Values are kept as float components.
using System;
using System.Reflection;
using UnityEngine;

internal enum TweenPropertyKind
{
	Float,
	Int,
	Vector2,
	Vector4,      // a Vector4 or Color member
	Vector3X,
	Position,
	LocalPosition,
	Scale,        // localScale
	LocalEulerAngles
}

internal sealed class TweenProperty
{
	private readonly TweenPropertyKind myKind;
	private readonly string myName;
	private readonly float[] myValue;
	private readonly bool myIsRelative;
	private float[] myStart;
	private float[] myEnd;
	private PropertyInfo myProperty;
	private FieldInfo myField;

	public TweenProperty(TweenPropertyKind aKind, string aName, bool aIsRelative, params float[] aValue)
	{
		myKind = aKind;
		myName = aName;
		myIsRelative = aIsRelative;
		myValue = aValue;
	}

	public TweenProperty Clone()
	{
		return new TweenProperty(myKind, myName, myIsRelative, myValue);
	}

	// Reads the start value (GoKit does this once, when the tween first starts).
	public void Prepare(object aTarget)
	{
		myStart = Read(aTarget);
		if (myStart == null)
		{
			return;
		}
		myEnd = new float[myStart.Length];
		for (int i = 0; i < myStart.Length; i++)
		{
			myEnd[i] = myIsRelative ? myStart[i] + myValue[i] : myValue[i];
		}
	}

	public void Apply(object aTarget, float aEased)
	{
		if (myStart == null)
		{
			return;
		}
		float[] lValue = new float[myStart.Length];
		for (int i = 0; i < lValue.Length; i++)
		{
			lValue[i] = myStart[i] + (myEnd[i] - myStart[i]) * aEased;
		}
		Write(aTarget, lValue);
	}

	private static Transform TransformOf(object aTarget)
	{
		Transform lTransform = aTarget as Transform;
		if (lTransform != null) return lTransform;
		GameObject lObject = aTarget as GameObject;
		if (lObject != null) return lObject.transform;
		Component lComponent = aTarget as Component;
		if (lComponent != null) return lComponent.transform;
		return null;
	}

	private static float[] Floats(Vector3 aVector)
	{
		return new float[] { aVector.x, aVector.y, aVector.z };
	}

	private static Vector3 ToVector3(float[] aValue)
	{
		return new Vector3(aValue[0], aValue[1], aValue[2]);
	}

	private bool FindMember(object aTarget)
	{
		if (myProperty != null || myField != null)
		{
			return true;
		}
		const BindingFlags lFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type lType = aTarget.GetType(); lType != null; lType = lType.BaseType)
		{
			myProperty = lType.GetProperty(myName, lFlags);
			if (myProperty != null) return true;
			myField = lType.GetField(myName, lFlags);
			if (myField != null) return true;
		}
		Debug.LogError("GoKit: " + aTarget.GetType().Name + " has no property or field named '" + myName + "'");
		return false;
	}

	private object GetMember(object aTarget)
	{
		return myProperty != null ? myProperty.GetValue(aTarget, null) : myField.GetValue(aTarget);
	}

	private void SetMember(object aTarget, object aValue)
	{
		if (myProperty != null)
		{
			myProperty.SetValue(aTarget, aValue, null);
		}
		else
		{
			myField.SetValue(aTarget, aValue);
		}
	}

	private Type MemberType
	{
		get { return myProperty != null ? myProperty.PropertyType : myField.FieldType; }
	}

	private float[] Read(object aTarget)
	{
		if (aTarget == null)
		{
			return null;
		}
		Transform lTransform = TransformOf(aTarget);
		switch (myKind)
		{
			case TweenPropertyKind.Position: return lTransform == null ? null : Floats(lTransform.position);
			case TweenPropertyKind.LocalPosition: return lTransform == null ? null : Floats(lTransform.localPosition);
			case TweenPropertyKind.Scale: return lTransform == null ? null : Floats(lTransform.localScale);
			case TweenPropertyKind.LocalEulerAngles: return lTransform == null ? null : Floats(lTransform.localEulerAngles);
		}
		if (!FindMember(aTarget))
		{
			return null;
		}
		object lValue = GetMember(aTarget);
		switch (myKind)
		{
			case TweenPropertyKind.Float: return new float[] { (float)lValue };
			case TweenPropertyKind.Int: return new float[] { (int)lValue };
			case TweenPropertyKind.Vector2: { Vector2 lV = (Vector2)lValue; return new float[] { lV.x, lV.y }; }
			case TweenPropertyKind.Vector3X: return new float[] { ((Vector3)lValue).x };
			case TweenPropertyKind.Vector4:
			{
				Vector4 lV4 = lValue is Color ? (Vector4)(Color)lValue : (Vector4)lValue;
				return new float[] { lV4.x, lV4.y, lV4.z, lV4.w };
			}
		}
		return null;
	}

	private void Write(object aTarget, float[] aValue)
	{
		Transform lTransform = TransformOf(aTarget);
		switch (myKind)
		{
			case TweenPropertyKind.Position: lTransform.position = ToVector3(aValue); return;
			case TweenPropertyKind.LocalPosition: lTransform.localPosition = ToVector3(aValue); return;
			case TweenPropertyKind.Scale: lTransform.localScale = ToVector3(aValue); return;
			case TweenPropertyKind.LocalEulerAngles: lTransform.localEulerAngles = ToVector3(aValue); return;
			case TweenPropertyKind.Float: SetMember(aTarget, aValue[0]); return;
			case TweenPropertyKind.Int: SetMember(aTarget, (int)Math.Round(aValue[0])); return;
			case TweenPropertyKind.Vector2: SetMember(aTarget, new Vector2(aValue[0], aValue[1])); return;
			case TweenPropertyKind.Vector3X:
			{
				Vector3 lV = (Vector3)GetMember(aTarget);
				lV.x = aValue[0];
				SetMember(aTarget, lV);
				return;
			}
			case TweenPropertyKind.Vector4:
			{
				Vector4 lV4 = new Vector4(aValue[0], aValue[1], aValue[2], aValue[3]);
				if (MemberType == typeof(Color))
				{
					SetMember(aTarget, (Color)lV4);
				}
				else
				{
					SetMember(aTarget, lV4);
				}
				return;
			}
		}
	}
}
