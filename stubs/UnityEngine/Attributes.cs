// Stands in for Unity's script attributes and small engine enums.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	public class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

	// AddComponent adds the required components that are missing, like Unity.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type[] m_Types;
		public RequireComponent(Type requiredComponent) { m_Types = new Type[] { requiredComponent }; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Types = new Type[] { requiredComponent, requiredComponent2 }; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
		Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}
}
