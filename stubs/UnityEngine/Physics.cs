// Stand-in for the Unity engine (UnityEngine): Physics queries (Raycast, RaycastAll, OverlapSphere) over box and sphere colliders,
// trigger enter/exit, rigidbodies moved by their velocity; no other dynamics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Answers raycasts and sphere overlaps by testing each live collider in Engine.sColliders
	/// against its own shape, with raycast hits sorted nearest first. CheckTriggers rebuilds the
	/// set of overlapping trigger pairs on each call and sends enter or exit messages for pairs
	/// that appeared or vanished since the previous call. Rigidbody.Step only moves a body along
	/// its velocity.
	/// </summary>
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezeRotation = 112,
	}

	public struct RaycastHit
	{
		internal Vector3 myPoint;
		internal float myDistance;
		internal Collider myCollider;

		public Vector3 point { get { return myPoint; } set { myPoint = value; } }
		public float distance { get { return myDistance; } set { myDistance = value; } }
		public Collider collider { get { return myCollider; } }
		public Transform transform { get { return myCollider == null ? null : myCollider.transform; } }
	}

	public class Collider : Component
	{
		private bool myEnabled = true;
		private bool myIsTrigger;

		public bool enabled { get { return myEnabled; } set { myEnabled = value; } }
		public bool isTrigger { get { return myIsTrigger; } set { myIsTrigger = value; } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform lT = transform; lT != null; lT = lT.myParent)
				{
					Rigidbody lBody = lT.myGameObject.GetComponent<Rigidbody>();
					if (lBody != null) return lBody;
				}
				return null;
			}
		}

		internal bool IsLive { get { return !myDestroyed && myEnabled && myGameObject != null && myGameObject.activeInHierarchy; } }

		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }
		internal virtual bool RaycastLocal(Ray aRay, float aMaxDistance, out RaycastHit aHit) { aHit = new RaycastHit(); return false; }
		internal virtual bool OverlapsSphere(Vector3 aCenter, float aRadius) { return false; }
		internal virtual Vector3 ClosestPoint(Vector3 aPoint) { return transform.position; }
	}

	public sealed class BoxCollider : Collider
	{
		private Vector3 myCenter = Vector3.zero;
		private Vector3 mySize = Vector3.one;

		public Vector3 center { get { return myCenter; } set { myCenter = value; } }
		public Vector3 size { get { return mySize; } set { mySize = value; } }
		public Vector3 extents { get { return mySize * 0.5f; } set { mySize = value * 2f; } }

		internal override Bounds WorldBounds()
		{
			Transform lT = transform;
			Quaternion lRotation = lT.rotation;
			Vector3 lScale = lT.lossyScale;
			Vector3 lHalf = Vector3.Scale(mySize * 0.5f, lScale);
			Vector3 lX = lRotation * new Vector3(lHalf.x, 0f, 0f);
			Vector3 lY = lRotation * new Vector3(0f, lHalf.y, 0f);
			Vector3 lZ = lRotation * new Vector3(0f, 0f, lHalf.z);
			Vector3 lExtents = new Vector3(
				Math.Abs(lX.x) + Math.Abs(lY.x) + Math.Abs(lZ.x),
				Math.Abs(lX.y) + Math.Abs(lY.y) + Math.Abs(lZ.y),
				Math.Abs(lX.z) + Math.Abs(lY.z) + Math.Abs(lZ.z));
			return new Bounds(lT.TransformPoint(myCenter), lExtents * 2f);
		}

		internal override bool RaycastLocal(Ray aRay, float aMaxDistance, out RaycastHit aHit)
		{
			aHit = new RaycastHit();
			Transform lT = transform;
			Vector3 lOrigin = lT.InverseTransformPoint(aRay.origin);
			Vector3 lDirection = lT.InverseTransformPoint(aRay.origin + aRay.direction) - lOrigin;
			Vector3 lMin = myCenter - mySize * 0.5f;
			Vector3 lMax = myCenter + mySize * 0.5f;
			if (lOrigin.x > lMin.x && lOrigin.x < lMax.x && lOrigin.y > lMin.y && lOrigin.y < lMax.y && lOrigin.z > lMin.z && lOrigin.z < lMax.z) return false;
			float lDistance;
			if (!Physics.RayAabb(lOrigin, lDirection, lMin, lMax, out lDistance) || lDistance > aMaxDistance) return false;
			aHit.myDistance = lDistance;
			aHit.myPoint = aRay.GetPoint(lDistance);
			aHit.myCollider = this;
			return true;
		}

		internal override Vector3 ClosestPoint(Vector3 aPoint)
		{
			Transform lT = transform;
			Vector3 lLocal = lT.InverseTransformPoint(aPoint);
			Vector3 lMin = myCenter - mySize * 0.5f;
			Vector3 lMax = myCenter + mySize * 0.5f;
			return lT.TransformPoint(Vector3.Max(lMin, Vector3.Min(lMax, lLocal)));
		}

		// As Unity 4: against the collider's bounding volume.
		internal override bool OverlapsSphere(Vector3 aCenter, float aRadius)
		{
			return WorldBounds().SqrDistance(aCenter) <= aRadius * aRadius;
		}
	}

	public sealed class SphereCollider : Collider
	{
		private Vector3 myCenter = Vector3.zero;
		private float myRadius = 0.5f;

		public float radius { get { return myRadius; } set { myRadius = value; } }

		internal Vector3 WorldCenter { get { return transform.TransformPoint(myCenter); } }

		internal float WorldRadius
		{
			get
			{
				Vector3 lScale = transform.lossyScale;
				return myRadius * Math.Max(Math.Abs(lScale.x), Math.Max(Math.Abs(lScale.y), Math.Abs(lScale.z)));
			}
		}

		internal override Bounds WorldBounds()
		{
			float lR = WorldRadius;
			return new Bounds(WorldCenter, new Vector3(lR, lR, lR) * 2f);
		}

		internal override bool RaycastLocal(Ray aRay, float aMaxDistance, out RaycastHit aHit)
		{
			aHit = new RaycastHit();
			Vector3 lCenter = WorldCenter;
			float lR = WorldRadius;
			Vector3 lToOrigin = aRay.origin - lCenter;
			float lC = lToOrigin.sqrMagnitude - lR * lR;
			if (lC < 0f) return false;   // starts inside
			float lB = Vector3.Dot(lToOrigin, aRay.direction);
			float lDisc = lB * lB - lC;
			if (lDisc < 0f) return false;
			float lDistance = -lB - (float)Math.Sqrt(lDisc);
			if (lDistance < 0f || lDistance > aMaxDistance) return false;
			aHit.myDistance = lDistance;
			aHit.myPoint = aRay.GetPoint(lDistance);
			aHit.myCollider = this;
			return true;
		}

		internal override Vector3 ClosestPoint(Vector3 aPoint)
		{
			Vector3 lCenter = WorldCenter;
			Vector3 lDir = aPoint - lCenter;
			float lR = WorldRadius;
			return lDir.magnitude <= lR ? aPoint : lCenter + lDir.normalized * lR;
		}

		internal override bool OverlapsSphere(Vector3 aCenter, float aRadius)
		{
			float lR = WorldRadius + aRadius;
			return (WorldCenter - aCenter).sqrMagnitude <= lR * lR;
		}
	}

	public sealed class Rigidbody : Component
	{
		private Vector3 myVelocity;
		private bool myIsKinematic;
		private RigidbodyConstraints myConstraints = RigidbodyConstraints.None;

		public Vector3 velocity { get { return myVelocity; } set { myVelocity = value; } }
		public bool isKinematic { get { return myIsKinematic; } set { myIsKinematic = value; } }
		/// <summary>
		/// constraints is only stored: nothing here rotates bodies, so FreezeRotation changes
		/// nothing, while in Unity it stops the physics engine turning the body.
		/// </summary>
		public RigidbodyConstraints constraints { get { return myConstraints; } set { myConstraints = value; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		// Bodies never sleep here.
		public void WakeUp() { }

		// Pushes away from the explosion, falling off linearly to zero at the radius (0 radius: no falloff),
		// as a force (ForceMode.Force) over one physics step on a mass of 1.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 lDir = transform.position - explosionPosition;
			float lDistance = lDir.magnitude;
			if (explosionRadius > 0f && lDistance > explosionRadius) return;
			float lFalloff = explosionRadius > 0f ? 1f - lDistance / explosionRadius : 1f;
			Vector3 lNormal = lDir.sqrMagnitude > 1E-10f ? lDir.normalized : Vector3.up;
			if (myIsKinematic) return;
			myVelocity += lNormal * (explosionForce * lFalloff) * Time.fixedDeltaTime;
		}

		/// <summary>
		/// A body moves only by its velocity, with no gravity, drag or collision response; in Unity
		/// a non-kinematic body also falls under gravity by default.
		/// </summary>
		internal void Step(float aDelta)
		{
			if (myIsKinematic) return;
			if (myVelocity.sqrMagnitude > 0f) transform.position = transform.position + myVelocity * aDelta;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		// Every object is on layer 0 (Default) here.
		private static bool InMask(Collider aCollider, int aLayerMask) { return (aLayerMask & 1) != 0; }

		private static List<RaycastHit> Cast(Vector3 aOrigin, Vector3 aDirection, float aDistance, int aLayerMask)
		{
			List<RaycastHit> lHits = new List<RaycastHit>();
			if (aDirection.sqrMagnitude < 1E-12f) return lHits;
			Ray lRay = new Ray(aOrigin, aDirection);
			foreach (Collider lCollider in Engine.sColliders.ToArray())
			{
				if (!lCollider.IsLive || !InMask(lCollider, aLayerMask)) continue;
				RaycastHit lHit;
				if (lCollider.RaycastLocal(lRay, aDistance, out lHit)) lHits.Add(lHit);
			}
			// RaycastAll also gets this nearest-first order here, whereas Unity does not promise
			// any order for its results.
			lHits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return lHits;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			List<RaycastHit> lHits = Cast(origin, direction, distance, layerMask);
			hitInfo = lHits.Count > 0 ? lHits[0] : new RaycastHit();
			return lHits.Count > 0;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers); }

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return Cast(origin, direction, distance, DefaultRaycastLayers).ToArray(); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layermask) { return Cast(origin, direction, distance, layermask).ToArray(); }

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> lResult = new List<Collider>();
			foreach (Collider lCollider in Engine.sColliders.ToArray())
			{
				if (lCollider.IsLive && lCollider.OverlapsSphere(position, radius)) lResult.Add(lCollider);
			}
			return lResult.ToArray();
		}

		internal static bool RayAabb(Vector3 aOrigin, Vector3 aDirection, Vector3 aMin, Vector3 aMax, out float aDistance)
		{
			float lNear = float.NegativeInfinity;
			float lFar = float.PositiveInfinity;
			aDistance = 0f;
			for (int i = 0; i < 3; i++)
			{
				float lO = aOrigin[i];
				float lD = aDirection[i];
				if (Math.Abs(lD) < 1E-12f)
				{
					if (lO < aMin[i] || lO > aMax[i]) return false;
					continue;
				}
				float lT1 = (aMin[i] - lO) / lD;
				float lT2 = (aMax[i] - lO) / lD;
				if (lT1 > lT2) { float lSwap = lT1; lT1 = lT2; lT2 = lSwap; }
				if (lT1 > lNear) lNear = lT1;
				if (lT2 < lFar) lFar = lT2;
				if (lNear > lFar || lFar < 0f) return false;
			}
			aDistance = lNear < 0f ? 0f : lNear;
			return true;
		}

		// -- Triggers ------------------------------------------------------------------------------

		private sealed class Contact
		{
			public Collider A;
			public Collider B;
		}

		private static Dictionary<long, Contact> sContacts = new Dictionary<long, Contact>();

		private static bool Overlaps(Collider a, Bounds aBoundsA, Collider b, Bounds aBoundsB)
		{
			if (!aBoundsA.Intersects(aBoundsB)) return false;
			SphereCollider lSphereA = a as SphereCollider;
			SphereCollider lSphereB = b as SphereCollider;
			if (lSphereA != null && lSphereB != null)
			{
				float lR = lSphereA.WorldRadius + lSphereB.WorldRadius;
				return (lSphereA.WorldCenter - lSphereB.WorldCenter).sqrMagnitude < lR * lR;
			}
			if (lSphereA != null || lSphereB != null)
			{
				SphereCollider lSphere = lSphereA ?? lSphereB;
				Collider lOther = lSphereA != null ? b : a;
				Vector3 lCenter = lSphere.WorldCenter;
				float lR = lSphere.WorldRadius;
				return (lOther.ClosestPoint(lCenter) - lCenter).sqrMagnitude < lR * lR;
			}
			// Two boxes: their world bounds overlap with some depth.
			Vector3 lMin = Vector3.Max(aBoundsA.min, aBoundsB.min);
			Vector3 lMax = Vector3.Min(aBoundsA.max, aBoundsB.max);
			return lMax.x > lMin.x && lMax.y > lMin.y && lMax.z > lMin.z;
		}

		private static void Notify(Collider aReceiver, Collider aOther, string aMessage)
		{
			if (!aReceiver || !aOther) return;
			Engine.SendMessage(aReceiver.gameObject, aMessage, aOther, true);
			Rigidbody lBody = aReceiver.attachedRigidbody;
			if (lBody != null && lBody.gameObject != aReceiver.gameObject) Engine.SendMessage(lBody.gameObject, aMessage, aOther, true);
		}

		// OnTriggerEnter/OnTriggerExit(Collider) when a trigger starts/stops overlapping another collider; as in Unity, one of
		// the two must have a Rigidbody (on its object or a parent). Objects that vanish drop their contacts silently.
		internal static void CheckTriggers()
		{
			List<Collider> lLive = new List<Collider>();
			List<bool> lHasBody = new List<bool>();
			bool lAnyTrigger = false;
			bool lAnyBody = false;
			foreach (Collider lCollider in Engine.sColliders)
			{
				if (!lCollider.IsLive) continue;
				bool lBody = lCollider.attachedRigidbody != null;
				lLive.Add(lCollider);
				lHasBody.Add(lBody);
				lAnyTrigger |= lCollider.isTrigger;
				lAnyBody |= lBody;
			}
			Dictionary<long, Contact> lNow = new Dictionary<long, Contact>();
			Bounds[] lBounds = new Bounds[lLive.Count];
			bool[] lHasBounds = new bool[lLive.Count];
			for (int i = 0; i < lLive.Count && lAnyTrigger && lAnyBody; i++)
			{
				for (int j = i + 1; j < lLive.Count; j++)
				{
					Collider lA = lLive[i];
					Collider lB = lLive[j];
					if (!lA.isTrigger && !lB.isTrigger) continue;
					if (!lHasBody[i] && !lHasBody[j]) continue;
					if (!lHasBounds[i]) { lBounds[i] = lA.WorldBounds(); lHasBounds[i] = true; }
					if (!lHasBounds[j]) { lBounds[j] = lB.WorldBounds(); lHasBounds[j] = true; }
					if (ReferenceEquals(lA.gameObject, lB.gameObject)) continue;
					if (!Overlaps(lA, lBounds[i], lB, lBounds[j])) continue;
					int lIdA = lA.myInstanceId;
					int lIdB = lB.myInstanceId;
					long lKey = lIdA < lIdB ? ((long)lIdA << 32) | (uint)lIdB : ((long)lIdB << 32) | (uint)lIdA;
					lNow[lKey] = new Contact { A = lA, B = lB };
				}
			}
			Dictionary<long, Contact> lBefore = sContacts;
			sContacts = lNow;
			foreach (KeyValuePair<long, Contact> lPair in lBefore)
			{
				if (lNow.ContainsKey(lPair.Key)) continue;
				Contact lOld = lPair.Value;
				if (lOld.A.IsLive && lOld.B.IsLive)
				{
					Notify(lOld.A, lOld.B, "OnTriggerExit");
					Notify(lOld.B, lOld.A, "OnTriggerExit");
				}
			}
			foreach (KeyValuePair<long, Contact> lPair in lNow)
			{
				if (lBefore.ContainsKey(lPair.Key)) continue;
				Notify(lPair.Value.A, lPair.Value.B, "OnTriggerEnter");
				Notify(lPair.Value.B, lPair.Value.A, "OnTriggerEnter");
			}
		}
	}
}
