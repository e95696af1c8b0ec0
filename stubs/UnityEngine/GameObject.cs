// Stand-in for the Unity engine (not Unity's code): GameObject keeps the scene's objects, their
// components and their tags; an inactive object (a prefab) is not found, updated or hit.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal static readonly List<GameObject> msAll = new List<GameObject>();
		private readonly List<Component> mComponents = new List<Component>();
		private bool mbActive = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			msAll.Add(this);
		}

		public Transform transform { get; }

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public bool activeInHierarchy
		{
			get { return mbActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal List<Component> components
		{
			get { return mComponents; }
		}

		public void SetActive(bool value)
		{
			mbActive = value;
		}

		public static GameObject Find(string name)
		{
			return msAll.Find(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return msAll.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		public Component GetComponent(string type)
		{
			return mComponents.Find(c => c.GetType().Name == type);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)mComponents.Find(c => c is T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Here Awake runs only at the next RunFrame, unlike Unity, which calls it inside
			// AddComponent on an active object.
			T component = new T();
			Attach(component);
			return component;
		}

		private void Attach(Component component)
		{
			component.gameObject = this;
			mComponents.Add(component);
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject clone = new GameObject(name);
			clone.tag = tag;
			clone.layer = layer;
			clone.mbActive = mbActive;
			clone.transform.SetParent(parent, false);
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			clone.transform.localScale = transform.localScale;
			foreach (Component component in mComponents)
			{
				if (!(component is Transform))
				{
					clone.Attach(component.Clone());
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Clone(clone.transform);
			}
			return clone;
		}

		internal override void DestroyNow()
		{
			base.DestroyNow();
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.DestroyNow();
			}
			transform.SetParent(null, false);
			msAll.Remove(this);
		}
	}
}
