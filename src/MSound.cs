/// <summary>
/// The sound-effects volume; SoundPlayer plays at it.
/// </summary>
public static class MSound
{
	public static float volume = 1f;
}
