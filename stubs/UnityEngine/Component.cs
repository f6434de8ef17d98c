// Engine stand-in (not Unity): plain replacement of Component, Behaviour, MonoBehaviour, Collider, BoxCollider and Light.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal bool awoken;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

		internal override void Kill()
		{
			if (destroyed) return;
			destroyed = true;
			gameObject.components.Remove(this);
			if (awoken) Engine.Send(this, "OnDestroy", null);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add(c);
			Engine.Step(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName, object value = null) => StartCoroutine((IEnumerator)Engine.Send(this, methodName, value));

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.routines)
				if (ReferenceEquals(c.owner, this)) c.done = true;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	/// <summary>
	/// Has no members here; Unity's Light carries colour, intensity and range.
	/// </summary>
	public class Light : Behaviour { }
}
