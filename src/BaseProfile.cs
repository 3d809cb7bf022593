/// <summary>
/// The player's volumes, as AppInfo stores them.
/// </summary>
public class BaseProfile
{
	public float soundVolume = AppInfo.Instance.SoundVolume;
	public float musicVolume = AppInfo.Instance.MusicVolume;
}
