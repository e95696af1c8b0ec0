// Stand-in for the Unity engine (not Unity's code): box colliders and ray casts against them,
// each box tested in its own turned and scaled frame.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The distance along the ray to the box, or false where the ray misses it or starts inside.
		/// </summary>
		internal bool Intersect(Vector3 origin, Vector3 direction, out float distance)
		{
			distance = 0f;
			N.Matrix4x4.Invert(transform.localToWorld, out N.Matrix4x4 inverse);
			N.Vector3 o = N.Vector3.Transform(new N.Vector3(origin.x, origin.y, origin.z), inverse);
			N.Vector3 d = N.Vector3.TransformNormal(new N.Vector3(direction.x, direction.y, direction.z), inverse);
			float[] arrOrigin = { o.X, o.Y, o.Z };
			float[] arrDirection = { d.X, d.Y, d.Z };
			float[] arrCenter = { center.x, center.y, center.z };
			float[] arrSize = { size.x, size.y, size.z };
			float fNear = float.NegativeInfinity;
			float fFar = float.PositiveInfinity;
			bool bInside = true;
			for (int i = 0; i < 3; i++)
			{
				float fMin = arrCenter[i] - arrSize[i] / 2f;
				float fMax = arrCenter[i] + arrSize[i] / 2f;
				bool bOutside = arrOrigin[i] < fMin || arrOrigin[i] > fMax;
				bInside = bInside && !bOutside;
				if (Math.Abs(arrDirection[i]) < 1e-9f)
				{
					if (bOutside)
					{
						return false;
					}
					continue;
				}
				float t1 = (fMin - arrOrigin[i]) / arrDirection[i];
				float t2 = (fMax - arrOrigin[i]) / arrDirection[i];
				fNear = Math.Max(fNear, Math.Min(t1, t2));
				fFar = Math.Min(fFar, Math.Max(t1, t2));
			}
			distance = fNear;
			return !bInside && fNear <= fFar && fNear >= 0f;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		/// <summary>
		/// Finds the nearest active collider along the ray within the distance and the layer mask.
		/// Where two are as near, the first made (a parent before its child) is hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			direction = new Ray(origin, direction).direction;
			foreach (GameObject obj in GameObject.msAll)
			{
				if (!obj.activeInHierarchy || (layerMask & (1 << obj.layer)) == 0)
				{
					continue;
				}
				foreach (Component component in obj.components)
				{
					BoxCollider box = component as BoxCollider;
					if (box != null && box.Intersect(origin, direction, out float distance) && distance <= maxDistance
						&& (hitInfo.collider is null || distance < hitInfo.distance - 1e-4f))
					{
						hitInfo = new RaycastHit { point = origin + direction * distance, distance = distance, collider = box };
					}
				}
			}
			return !(hitInfo.collider is null);
		}
	}
}
