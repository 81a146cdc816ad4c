/*
 * Keeps a vibration on/off switch that is loaded and saved through DataUtil, and vibrates the
 * handset only while the switch is on.
 */
using UnityEngine;
public class VibrateController : SingletonDontDestroy<VibrateController> {
	bool status = true;

	void Start() {
		SetVibrate(DataUtil.GetVibrate());
	}

	public void SetVibrate(bool isVibrate) {
		status = isVibrate;
		DataUtil.SetVibrate(isVibrate);
	}

	public void ActiveVibrate() {
		if (status) {
			Handheld.Vibrate();
		}
	}
}
