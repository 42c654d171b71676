// Stands in for Unity's script attributes and small engine enums.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	public class PropertyAttribute : Attribute { }
	/// <summary>
	/// The header text is dropped here, while Unity's HeaderAttribute keeps it in a header field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : PropertyAttribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class MultilineAttribute : PropertyAttribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum RuntimePlatform
	{
		WindowsEditor = 7, Android = 11
	}

	public enum KeyCode
	{
		Escape = 27
	}
}
