// Stand-in for the Unity engine (not Unity's code): components, and the MonoBehaviour messages,
// Invokes and coroutines that Application.RunFrame drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public AudioSource audio
		{
			get { return gameObject.audio; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		internal override bool IsAlive
		{
			get { return base.IsAlive && gameObject.IsAlive; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
	}

	public class WaitForSeconds
	{
		internal readonly float mfSeconds;

		public WaitForSeconds(float seconds)
		{
			mfSeconds = seconds;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		private class Scheduled
		{
			public MonoBehaviour mBehaviour;
			public string msMethod;
			public IEnumerator mRoutine;
			public float mfDue;
		}

		private static readonly List<Scheduled> msScheduled = new List<Scheduled>();
		internal bool mbAwake;
		internal bool mbStarted;

		public void Invoke(string methodName, float time)
		{
			msScheduled.Add(new Scheduled { mBehaviour = this, msMethod = methodName, mfDue = Time.time + time });
		}

		/// <summary>
		/// Runs the named coroutine up to its first yield; the rest runs in the frames that follow.
		/// </summary>
		public void StartCoroutine(string methodName)
		{
			Step(this, (IEnumerator)Call(methodName));
		}

		private static void Step(MonoBehaviour behaviour, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				msScheduled.Add(new Scheduled { mBehaviour = behaviour, mRoutine = routine, mfDue = Time.time + (wait == null ? 0f : wait.mfSeconds) });
			}
		}

		internal static void RunScheduled()
		{
			foreach (Scheduled scheduled in msScheduled.ToArray())
			{
				// A behaviour whose object was only set inactive stays alive here, so its
				// coroutines keep running in this stub, unlike Unity, which stops them when the
				// object is deactivated.
				if (!scheduled.mBehaviour.IsAlive)
				{
					msScheduled.Remove(scheduled);
				}
				else if (Time.time >= scheduled.mfDue)
				{
					msScheduled.Remove(scheduled);
					if (scheduled.mRoutine != null)
					{
						Step(scheduled.mBehaviour, scheduled.mRoutine);
					}
					else
					{
						scheduled.mBehaviour.Call(scheduled.msMethod);
					}
				}
			}
		}

		internal static void ClearScheduled()
		{
			msScheduled.Clear();
		}

		/// <summary>
		/// Calls a message by name, private or public; a behaviour without it is skipped.
		/// </summary>
		internal object Call(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return method == null ? null : method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal override Component Clone()
		{
			MonoBehaviour clone = (MonoBehaviour)base.Clone();
			clone.mbAwake = false;
			clone.mbStarted = false;
			return clone;
		}
	}
}
