// Stand-in for Unity's Animator: keeps its parameters and gives a child transform per bone asked for; no clip plays, no root motion.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorUpdateMode { AnimatePhysics = 1 }

	public enum HumanBodyBones
	{
		Hips, Spine = 7, RightHand = 18
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime { get { return 0f; } }
		public bool IsName(string name) { return false; }
	}

	public struct AnimatorClipInfo { }

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public bool applyRootMotion;
		public AnimatorUpdateMode updateMode;
		// Every parameter by name: bools and triggers as 0/1, integers and floats as they are.
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		readonly Dictionary<HumanBodyBones, Transform> bones = new Dictionary<HumanBodyBones, Transform>();

		public Vector3 deltaPosition { get { return Vector3.zero; } }
		public Quaternion deltaRotation { get { return Quaternion.identity; } }
		public int layerCount { get { return 1; } }

		float Get(string name) { return parameters.TryGetValue(name, out var v) ? v : 0f; }
		public void SetBool(string name, bool value) { parameters[name] = value ? 1f : 0f; }
		public bool GetBool(string name) { return Get(name) != 0f; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { parameters[name] = value; }
		public float GetFloat(string name) { return Get(name); }
		public void SetTrigger(string name) { parameters[name] = 1f; }
		public void ResetTrigger(string name) { parameters[name] = 0f; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }

		// A descendant named after the bone (from a prefab or an earlier call), else a new child made once.
		public Transform GetBoneTransform(HumanBodyBones bone)
		{
			if (bones.TryGetValue(bone, out var t) && t) return t;
			string boneName = bone.ToString();
			t = null;
			foreach (var child in GetComponentsInChildren<Transform>(true))
				if (child.name == boneName) { t = child; break; }
			if (!t)
			{
				t = new GameObject(boneName).transform;
				t.SetParent(transform, false);
			}
			return bones[bone] = t;
		}
	}
}
