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
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public string componentMenu; public int componentOrder;
		public AddComponentMenu(string menuName) { componentMenu = menuName; }
		public AddComponentMenu(string menuName, int order) { componentMenu = menuName; componentOrder = order; }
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
