/*
 * Keeps the sound and music sliders and on/off indicator objects in step with the volumes in
 * AppInfo and MSound/MMusic. Start copies the stored volumes into the players and the UI. The
 * toggle methods switch a volume between 0 and 1, and the slider handlers copy slider values back.
 * Every change writes the volume to AppInfo, the player and the indicators together.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSettings : MonoBehaviour
{
	public Slider musicVolume;
	public Slider soundVolume;
	public GameObject soundOn;
	public GameObject soundOff;
	public GameObject musicOn;
	public GameObject musicOff;
	
	void Start()
	{
		Init();
	}
	
	void Init()
	{
		MSound.volume = AppInfo.Instance.SoundVolume;
		MMusic.volume = AppInfo.Instance.MusicVolume;
		
		soundVolume.value = MSound.volume;
		musicVolume.value = MMusic.volume;
		
		soundOn.SetActive(MSound.volume > 0);
		soundOff.SetActive(MSound.volume == 0);
		
		musicOn.SetActive(MMusic.volume > 0);
		musicOff.SetActive(MMusic.volume == 0);
	}
	
	public void Sound()
	{
		float vol = 1;
		
		// Any nonzero volume, even 0.3, goes to 0, and zero goes back to full 1 rather than to the
		// previous level.
		if(MSound.volume == 0)
			vol = 1;
		else
			vol = 0;
		
		AppInfo.Instance.SoundVolume = vol;
		MSound.volume = vol;
		
		soundVolume.value = MSound.volume;
		
		soundOn.SetActive(MSound.volume > 0);
		soundOff.SetActive(MSound.volume == 0);
	}
	
	public void Music()
	{
		float vol = 1;
		
		if(MMusic.volume == 0)
			vol = 1;
		else
			vol = 0;
		
		AppInfo.Instance.MusicVolume = vol;
		MMusic.volume = vol;
		
		musicVolume.value = MMusic.volume;
		
		musicOn.SetActive(MMusic.volume > 0);
		musicOff.SetActive(MMusic.volume == 0);
	}
	
	public void MusicSlider_OnUpdate()
	{
		float vol = musicVolume.value;
		
		AppInfo.Instance.MusicVolume = vol;
		MMusic.volume = vol;
		
		musicOn.SetActive(MMusic.volume > 0);
		musicOff.SetActive(MMusic.volume == 0);
	}
	
	public void SoundSlider_OnUpdate()
	{
		float vol = soundVolume.value;
		
		AppInfo.Instance.SoundVolume = vol;
		MSound.volume = vol;
		
		soundOn.SetActive(MSound.volume > 0);
		soundOff.SetActive(MSound.volume == 0);
	}
}
