// Stand-in for Unity's plain enums (UnityEngine.KeyCode, SystemLanguage, RuntimePlatform, ...) with Unity's values.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		J = 106, K = 107,
		F1 = 282, F2, F3, F4, F5
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1, WindowsPlayer = 2,
		LinuxPlayer = 13
	}

	/// <summary>
	/// Value 1, Unity's carrier-data reachability, has no name here.
	/// </summary>
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum Space { World, Self }
}
