// Plain stand-in for part of the Unity engine: script attributes and the enums the scripts name (KeyCode, RuntimePlatform, Space, ...).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public abstract class PropertyAttribute : Attribute { }
	public sealed class SerializeField : PropertyAttribute { }
	public sealed class HideInInspector : PropertyAttribute { }
	public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public sealed class RequireComponent : PropertyAttribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public enum Space { World, Self }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11 }

	public enum KeyCode
	{
		Space = 32,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}
}
