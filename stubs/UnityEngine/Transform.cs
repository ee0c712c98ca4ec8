// Stand-in for the Unity engine (UnityEngine): Transform hierarchy with local/world position, rotation and scale; no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a parent link and local position, rotation and scale, and computes world values by
	/// walking up the parent chain on every access, so nothing is cached. Reparenting goes through
	/// Engine.Reparent and, when worldPositionStays is true, recomputes the local values so the
	/// world pose is kept.
	/// </summary>
	public class Transform : Component
	{
		[NonSerialized] internal Transform myParent;
		[NonSerialized] internal readonly List<Transform> myChildren = new List<Transform>();
		[NonSerialized] internal Vector3 myLocalPosition = Vector3.zero;
		[NonSerialized] internal Quaternion myLocalRotation = Quaternion.identity;
		[NonSerialized] internal Vector3 myLocalScale = Vector3.one;

		internal Transform() { }

		// -- Local ---------------------------------------------------------------------------------

		public Vector3 localPosition { get { return myLocalPosition; } set { myLocalPosition = value; } }
		public Quaternion localRotation { get { return myLocalRotation; } set { myLocalRotation = Quaternion.Normalize(value); } }
		public Vector3 localScale { get { return myLocalScale; } set { myLocalScale = value; } }
		public Vector3 localEulerAngles { get { return myLocalRotation.eulerAngles; } set { myLocalRotation = Quaternion.Euler(value); } }

		// -- World ---------------------------------------------------------------------------------

		public Vector3 position
		{
			get { return myParent == null ? myLocalPosition : myParent.TransformPoint(myLocalPosition); }
			set { myLocalPosition = myParent == null ? value : myParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return myParent == null ? myLocalRotation : myParent.rotation * myLocalRotation; }
			set { myLocalRotation = Quaternion.Normalize(myParent == null ? value : Quaternion.Inverse(myParent.rotation) * value); }
		}

		public Vector3 lossyScale
		{
			// This multiplies each level's scale axis by axis and ignores the rotations between
			// levels; Unity derives the value from the world matrix, so results differ under a
			// rotated parent with unequal scale.
			get { return myParent == null ? myLocalScale : Vector3.Scale(myParent.lossyScale, myLocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 lLocal = Matrix4x4.TRS(myLocalPosition, myLocalRotation, myLocalScale);
				return myParent == null ? lLocal : myParent.localToWorldMatrix * lLocal;
			}
		}

		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 lP = myLocalRotation * Vector3.Scale(myLocalScale, position) + myLocalPosition;
			return myParent == null ? lP : myParent.TransformPoint(lP);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 lP = myParent == null ? position : myParent.InverseTransformPoint(position);
			lP = Quaternion.Inverse(myLocalRotation) * (lP - myLocalPosition);
			return new Vector3(SafeDiv(lP.x, myLocalScale.x), SafeDiv(lP.y, myLocalScale.y), SafeDiv(lP.z, myLocalScale.z));
		}

		private static float SafeDiv(float a, float b) { return b == 0f ? 0f : a / b; }

		// -- Moving --------------------------------------------------------------------------------

		// Relative to the transform's own axes (Space.Self), as these calls are in Unity.
		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

		public void Rotate(Vector3 eulerAngles) { localRotation = myLocalRotation * Quaternion.Euler(eulerAngles); }

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 lDir = worldPosition - position;
			if (lDir.sqrMagnitude < 1E-12f) return;
			rotation = Quaternion.LookRotation(lDir, Vector3.up);
		}

		// -- Hierarchy -----------------------------------------------------------------------------

		// Setting parent keeps the world position, rotation and scale (as Unity does).
		public Transform parent
		{
			get { return myParent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if ((object)parent == (object)myParent) return;
			for (Transform lT = parent; lT != null; lT = lT.myParent)
			{
				if (lT == this) { Debug.LogError("Cannot make a transform a child of itself."); return; }
			}
			Vector3 lPosition = position;
			Quaternion lRotation = rotation;
			Vector3 lScale = lossyScale;
			Engine.Reparent(this, parent);
			if (worldPositionStays)
			{
				position = lPosition;
				rotation = lRotation;
				if (parent != null)
				{
					Vector3 lParentScale = parent.lossyScale;
					myLocalScale = new Vector3(SafeDiv(lScale.x, lParentScale.x), SafeDiv(lScale.y, lParentScale.y), SafeDiv(lScale.z, lParentScale.z));
				}
				else
				{
					myLocalScale = lScale;
				}
			}
		}

		public Transform root
		{
			get
			{
				Transform lT = this;
				while (lT.myParent != null) lT = lT.myParent;
				return lT;
			}
		}

		public int childCount { get { return myChildren.Count; } }

		public Transform GetChild(int index) { return myChildren[index]; }

		// Path of child names ("a/b"), inactive children included.
		public Transform Find(string name)
		{
			if (name == null) return null;
			Transform lCurrent = this;
			foreach (string lPart in name.Split('/'))
			{
				if (lPart.Length == 0) continue;
				Transform lNext = null;
				foreach (Transform lChild in lCurrent.myChildren)
				{
					if (!lChild.myDestroyed && lChild.myGameObject.name == lPart) { lNext = lChild; break; }
				}
				if (lNext == null) return null;
				lCurrent = lNext;
			}
			return lCurrent;
		}

		public Transform FindChild(string name) { return Find(name); }

		internal override void EngineCopyFrom(Component aSource, Func<object, object> aRemap)
		{
			Transform lSource = (Transform)aSource;
			myLocalPosition = lSource.myLocalPosition;
			myLocalRotation = lSource.myLocalRotation;
			myLocalScale = lSource.myLocalScale;
		}
	}
}
