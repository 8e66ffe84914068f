/*
 * Keeps a music or effects volume slider in step with the stored volume: Start loads the saved
 * value into the slider and registers valueChange, which stores and saves each new value.
 */
using UnityEngine;

public class SaveVolumeSlider : MonoBehaviour {

	public enum sliderType {Music, FX}
	public sliderType SliderType;
	private UISlider slider;

	void Start () {
		slider = GetComponent<UISlider>();
		EventDelegate.Add(slider.onChange, valueChange);
		switch(SliderType)
		{
			case sliderType.Music:
				Singletone<PubliMngr_Neatplug>.instance.ShowInterstitialPubli();

				slider.value = Singletone<Singleton>.instance.volumeMusic;
				break;
			case sliderType.FX:
				slider.value = Singletone<Singleton>.instance.volumeFX;
				break;
		}
	}

	public void valueChange()
	{
		switch(SliderType)
		{
		case sliderType.Music:
			// UIProgressBar.current is the control whose onChange is firing, here this slider;
			// music volume is also applied at once to the GameManager's AudioSource.
			Singletone<Singleton>.instance.volumeMusic = UIProgressBar.current.value;
			Singletone<Singleton>.instance.SaveMusicVolume();
			Singletone<GameManager>.instance.gameObject.audio.volume = Singletone<Singleton>.instance.volumeMusic;
			break;
		case sliderType.FX:
			Singletone<Singleton>.instance.volumeFX = UIProgressBar.current.value;
			Singletone<Singleton>.instance.SaveFXVolume();
			break;
		}
	}
}
