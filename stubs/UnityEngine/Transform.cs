// Stand-in for the Unity engine (UnityEngine): Transform hierarchy with local/world position, rotation and scale; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}

	public class Transform : Component, IEnumerable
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

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale
		{
			get { return myParent == null ? myLocalScale : Vector3.Scale(myParent.lossyScale, myLocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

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

		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 lP = myParent == null ? position : myParent.InverseTransformPoint(position);
			lP = Quaternion.Inverse(myLocalRotation) * (lP - myLocalPosition);
			return new Vector3(SafeDiv(lP.x, myLocalScale.x), SafeDiv(lP.y, myLocalScale.y), SafeDiv(lP.z, myLocalScale.z));
		}

		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
		public Vector3 InverseTransformDirection(float x, float y, float z) { return InverseTransformDirection(new Vector3(x, y, z)); }

		// A vector (scale and rotation, no translation).
		public Vector3 TransformVector(Vector3 vector) { return TransformPoint(vector) - TransformPoint(Vector3.zero); }
		public Vector3 InverseTransformVector(Vector3 vector) { return InverseTransformPoint(vector) - InverseTransformPoint(Vector3.zero); }

		private static float SafeDiv(float a, float b) { return b == 0f ? 0f : a / b; }

		// -- Moving --------------------------------------------------------------------------------

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.World) position += translation;
			else position += TransformDirection(translation);
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Translate(Vector3 translation, Transform relativeTo)
		{
			position += relativeTo == null ? translation : relativeTo.TransformDirection(translation);
		}

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion lRot = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRotation = myLocalRotation * lRot;
			else rotation = lRot * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = myLocalRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion lRot = Quaternion.AngleAxis(angle, axis);
			position = point + lRot * (position - point);
			rotation = lRot * rotation;
		}

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 lDir = worldPosition - position;
			if (lDir.sqrMagnitude < 1E-12f) return;
			rotation = Quaternion.LookRotation(lDir, worldUp);
		}

		public void LookAt(Transform target) { if (target != null) LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { if (target != null) LookAt(target.position, worldUp); }

		// -- Hierarchy -----------------------------------------------------------------------------

		// Setting parent keeps the world position, rotation and scale (as Unity does).
		public Transform parent
		{
			get { return myParent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent) { SetParent(parent, true); }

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

		public void DetachChildren()
		{
			foreach (Transform lChild in myChildren.ToArray()) lChild.parent = null;
		}

		public bool IsChildOf(Transform parent)
		{
			for (Transform lT = this; lT != null; lT = lT.myParent)
			{
				if (lT == parent) return true;
			}
			return false;
		}

		public int GetSiblingIndex() { return myParent == null ? 0 : myParent.myChildren.IndexOf(this); }
		public void SetAsFirstSibling() { if (myParent != null) { myParent.myChildren.Remove(this); myParent.myChildren.Insert(0, this); } }
		public void SetAsLastSibling() { if (myParent != null) { myParent.myChildren.Remove(this); myParent.myChildren.Add(this); } }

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

		public IEnumerator GetEnumerator() { return myChildren.ToArray().GetEnumerator(); }

		internal override void EngineCopyFrom(Component aSource, Func<object, object> aRemap)
		{
			Transform lSource = (Transform)aSource;
			myLocalPosition = lSource.myLocalPosition;
			myLocalRotation = lSource.myLocalRotation;
			myLocalScale = lSource.myLocalScale;
		}
	}
}
