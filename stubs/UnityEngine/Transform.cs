// Stand-in for the Unity engine (not Unity's code): a position, rotation and scale relative to a
// parent; world values are worked out through the parents.
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	public class Transform : Component
	{
		private Transform mParent;
		private readonly List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
		}

		internal List<Transform> children
		{
			get { return mChildren; }
		}

		/// <summary>
		/// The stand-in keeps the local values (Unity's worldPositionStays = false).
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (mParent != null)
			{
				mParent.mChildren.Remove(this);
			}
			mParent = parent;
			if (parent != null)
			{
				parent.mChildren.Add(this);
			}
		}

		internal N.Matrix4x4 localToWorld
		{
			get
			{
				N.Matrix4x4 local = N.Matrix4x4.CreateScale(localScale.x, localScale.y, localScale.z)
					* N.Matrix4x4.CreateFromQuaternion(new N.Quaternion(localRotation.x, localRotation.y, localRotation.z, localRotation.w))
					* N.Matrix4x4.CreateTranslation(localPosition.x, localPosition.y, localPosition.z);
				return mParent == null ? local : local * mParent.localToWorld;
			}
		}

		public Vector3 position
		{
			get
			{
				N.Vector3 p = localToWorld.Translation;
				return new Vector3(p.X, p.Y, p.Z);
			}
			set
			{
				if (mParent == null)
				{
					localPosition = value;
					return;
				}
				N.Matrix4x4.Invert(mParent.localToWorld, out N.Matrix4x4 inverse);
				N.Vector3 p = N.Vector3.Transform(new N.Vector3(value.x, value.y, value.z), inverse);
				localPosition = new Vector3(p.X, p.Y, p.Z);
			}
		}

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		/// <summary>
		/// Turns the transform by the given angles in its own (local) space.
		/// </summary>
		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public Transform Find(string name)
		{
			return mChildren.Find(c => c.name == name);
		}
	}
}
