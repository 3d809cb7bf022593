// Stand-in for Unity's script attributes (UnityEngine.SerializeField, RequireComponent, ...): markers only.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		/// <summary>
		/// Only the one-type form exists here; Unity also takes two or three types, filling m_Type1
		/// and m_Type2.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public string componentMenu;
		public AddComponentMenu(string menuName) { componentMenu = menuName; }
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public readonly string menuItem;
		public ContextMenu(string itemName) { menuItem = itemName; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string menuName { get; set; }
		public string fileName { get; set; }
		public int order { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	public abstract class PropertyAttribute : Attribute { }
}
