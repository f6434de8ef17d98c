// Engine stand-in (not Unity): plain replacement of UnityEngine.Transform (hierarchy and local values only).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		// Plain: no world space, rotation is the local one.
		public Quaternion rotation { get => localRotation; set => localRotation = value; }
		// Read back within [0, 360) per axis, e.g. 2876 reads 356.
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Transform parent { get => parentTransform; set => SetParent(value); }

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform p)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			Engine.AwakeTree(gameObject);
		}
	}
}
