/*
 * Keeps the mute setting in ObscuredPrefs and in step with a toggle. Start seeds the toggle from
 * the saved value, and IsMuteSound() reads the toggle, applies it to the sound manager and saves
 * it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class Options : MonoBehaviour {
	public bool isMuteSound;
	public Toggle musicToggle;
	public EasyTween tweenOptions;

	void Start(){
		if(!ObscuredPrefs.HasKey("IsMuteSound")){
			// On the first run, with no saved key, the game starts muted.
			ObscuredPrefs.SetBool("IsMuteSound", true);
		}

		isMuteSound = ObscuredPrefs.GetBool("IsMuteSound");
		IsMuteSound(isMuteSound);
	}

	public void OpenCloseOptions(){
		StaticComponents.instance.soundManager.PlayButtonSound();
		tweenOptions.OpenCloseObjectAnimation();
	}

	/// <summary>
	/// The toggle's current state is the source of truth for the sound manager and the saved
	/// setting.
	/// </summary>
	public void IsMuteSound(){
		isMuteSound = musicToggle.isOn;
		StaticComponents.instance.soundManager.IsMuteSound(isMuteSound);
		ObscuredPrefs.SetBool("IsMuteSound", isMuteSound);
	}

	/// <summary>
	/// This only sets the toggle and touches neither the sound manager nor the saved setting.
	/// </summary>
	public void IsMuteSound(bool arg){
		musicToggle.isOn = arg;
	}
}
