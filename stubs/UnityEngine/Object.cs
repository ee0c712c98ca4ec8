// Stand-in for the Unity engine (UnityEngine): Object (names, ids, destroyed == null, Instantiate, Destroy, Find) and the inspector attributes.
using System;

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

		public static void DontDestroyOnLoad(Object target)
		{
			if (!target) return;
			GameObject lGo = target as GameObject;
			if (lGo == null && target is Component) lGo = ((Component)target).gameObject;
			// Unity honours DontDestroyOnLoad only for root objects and warns otherwise; here any
			// GameObject is flagged, parent or not.
			if (lGo != null) lGo.myDontDestroyOnLoad = true;
		}

		// -- Find ----------------------------------------------------------------------------------

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object lObject in Engine.FindObjects(type)) return lObject;
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class HideInInspector : Attribute
	{
	}
}
