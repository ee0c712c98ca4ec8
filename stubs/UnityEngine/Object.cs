// Stand-in for the Unity engine (UnityEngine): Object (names, ids, destroyed == null, Instantiate, Destroy, Find) and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int sNextId = 1;
		[NonSerialized] internal int myInstanceId;
		[NonSerialized] internal bool myDestroyed;
		[NonSerialized] private string myName = "";

		public Object()
		{
			myInstanceId = sNextId++;
		}

		public virtual string name
		{
			get { return myName; }
			set { myName = value; }
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return myInstanceId; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public override bool Equals(object aOther)
		{
			Object lOther = aOther as Object;
			if (aOther != null && (object)lOther == null) return false;
			return CompareObjects(this, lOther);
		}

		public override int GetHashCode() { return myInstanceId; }

		private static bool CompareObjects(Object a, Object b)
		{
			bool lANull = (object)a == null || a.myDestroyed;
			bool lBNull = (object)b == null || b.myDestroyed;
			if (lANull || lBNull) return lANull && lBNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object x, Object y) { return CompareObjects(x, y); }
		public static bool operator !=(Object x, Object y) { return !CompareObjects(x, y); }
		public static implicit operator bool(Object exists) { return (object)exists != null && !exists.myDestroyed; }

		// -- Instantiate ---------------------------------------------------------------------------

		public static Object Instantiate(Object original)
		{
			return Engine.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		// A plain copy for assets (materials, meshes, clips, ...). Scene objects and ScriptableObjects are copied by Engine.
		internal virtual Object CloneAsset()
		{
			Object lCopy = (Object)MemberwiseClone();
			lCopy.myInstanceId = sNextId++;
			return lCopy;
		}

		// -- Destroy -------------------------------------------------------------------------------

		public static void Destroy(Object obj) { Engine.RequestDestroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.RequestDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }
		public static void DestroyObject(Object obj) { Engine.RequestDestroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Engine.RequestDestroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			if (!target) return;
			GameObject lGo = target as GameObject;
			if (lGo == null && target is Component) lGo = ((Component)target).gameObject;
			if (lGo != null) lGo.myDontDestroyOnLoad = true;
		}

		// -- Find ----------------------------------------------------------------------------------

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object lObject in Engine.FindObjects(type)) return lObject;
			return null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.FindObjects(type).ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<Object> lFound = Engine.FindObjects(typeof(T));
			T[] lResult = new T[lFound.Count];
			for (int i = 0; i < lFound.Count; i++) lResult[i] = (T)lFound[i];
			return lResult;
		}
	}

	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSave = 4,
		NotEditable = 8,
		HideAndDontSave = 13
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public enum PrimitiveType
	{
		Sphere = 0,
		Capsule = 1,
		Cylinder = 2,
		Cube = 3,
		Plane = 4
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { componentMenu = menuName; }
		public string componentMenu { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min;
		public readonly float max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public abstract class PropertyAttribute : Attribute
	{
	}
}
