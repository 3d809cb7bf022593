// Stands in for Unity Standard Assets' CrossPlatformInputManager (virtual axes only).
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// An axis that was never registered reads 0, and registering a name again replaces the earlier
    /// axis.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

        public static void RegisterVirtualAxis(VirtualAxis axis) { axes[axis.name] = axis; }

        public static float GetAxis(string name)
        {
            VirtualAxis a;
            return axes.TryGetValue(name, out a) ? a.GetValue : 0f;
        }

        public class VirtualAxis
        {
            public string name { get; private set; }
            public float GetValue { get; private set; }

            public VirtualAxis(string name) { this.name = name; }

            public void Update(float value) { GetValue = value; }

            public void Remove()
            {
                VirtualAxis a;
                if (axes.TryGetValue(name, out a) && a == this) axes.Remove(name);
            }
        }
    }
}
