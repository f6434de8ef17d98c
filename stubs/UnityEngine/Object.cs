// Engine stand-in (not Unity): plain replacement of UnityEngine.Object (name, Destroy, Instantiate, destroyed objects equal null).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of engine objects: a name, a destroyed flag that makes == treat the object as null,
	/// deferred or immediate destruction, and Instantiate by hierarchy copy.
	/// </summary>
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; } = "";

		// Destroy is deferred to the end of the frame.
		public static void Destroy(Object o)
		{
			if (o != null) Engine.pending.Add(o);
		}

		public static void DestroyImmediate(Object o)
		{
			if (o != null) o.Kill();
		}

		internal virtual void Kill() => destroyed = true;

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		public static Object Instantiate(Object original)
		{
			GameObject source = original is Component c ? c.gameObject : original as GameObject;
			if (source == null) return (Object)original.MemberwiseClone();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			copy.SetActive(source.activeSelf);
			return map[original];
		}

		// The copy's root stays inactive until its fields are filled, so Awake sees the copied values.
		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			// The root copy keeps the source name, where Unity appends (Clone) to an instantiated
			// root.
			GameObject go = new GameObject(source.name);
			go.activeSelf = parent != null && source.activeSelf;
			go.transform.SetParent(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.localRotation = source.transform.localRotation;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			// Copies every instance field, private ones included, where Unity copies only
			// serialized fields.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
						value = mapped;
					else if (value is Object[] array)
					{
						array = (Object[])array.Clone();
						for (int i = 0; i < array.Length; i++)
							if (array[i] is Object e && map.TryGetValue(e, out mapped)) array[i] = mapped;
						value = array;
					}
					f.SetValue(to, value);
				}
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;
	}
}
