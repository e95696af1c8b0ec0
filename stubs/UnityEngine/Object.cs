// Stand-in for the Unity engine (not Unity's code): the base of every engine object, with
// cloning and the destruction that takes effect at the end of the frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static readonly List<Object> msDestroyQueue = new List<Object>();
		private bool mbDestroyed;

		public virtual string name { get; set; }

		internal virtual bool IsAlive
		{
			get { return !mbDestroyed; }
		}

		/// <summary>
		/// Clones a GameObject with its children, colliders and components; the clone is active and
		/// named "name(Clone)".
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = ((GameObject)original).Clone(null);
			clone.name = original.name + "(Clone)";
			clone.SetActive(true);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static void Destroy(Object obj)
		{
			msDestroyQueue.Add(obj);
		}

		internal static void DestroyQueued()
		{
			foreach (Object obj in msDestroyQueue)
			{
				obj.DestroyNow();
			}
			msDestroyQueue.Clear();
		}

		internal static void ClearQueue()
		{
			msDestroyQueue.Clear();
		}

		internal virtual void DestroyNow()
		{
			mbDestroyed = true;
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool bANull = a is null || !a.IsAlive;
			bool bBNull = b is null || !b.IsAlive;
			if (bANull || bBNull)
			{
				return bANull && bBNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object obj && this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
