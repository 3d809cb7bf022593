// Stand-in for Unity's UnityEngine.LayerMask: a bit mask over a 32-name layer table.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		internal static readonly string[] layerNames = BuiltinLayers();
		static string[] BuiltinLayers() { var n = new string[32]; n[0] = "Default"; n[1] = "TransparentFX"; n[2] = "Ignore Raycast"; n[4] = "Water"; n[5] = "UI"; return n; }
		internal static void Reset() { var b = BuiltinLayers(); Array.Copy(b, layerNames, 32); }

		int m_Mask;
		public int value { get => m_Mask; set => m_Mask = value; }

		public static implicit operator int(LayerMask m) => m.m_Mask;
		public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };
	}
}
