// Stand-in for Unity's UnityEngine.LayerMask: a bit mask.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		int m_Mask;
		public int value { get => m_Mask; set => m_Mask = value; }

		public static implicit operator int(LayerMask m) => m.m_Mask;
		public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };
	}
}
