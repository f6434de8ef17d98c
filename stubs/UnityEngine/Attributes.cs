// Engine stand-in (not Unity): RequireComponent and AddComponentMenu as plain attributes without behaviour.
using System;

namespace UnityEngine
{
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
