/*
 * Settings popup whose music and vibration toggles both save the choice and apply it at once; the
 * credit button shows a message popup.
 */
using Vexe.Runtime.Extensions;
using UnityEngine;
using UnityEngine.UI;

public class PopupSettings : PopupBase
{
    public Toggle music;
    public Toggle vibrate;

    public PopupSettings() { }

    /// <summary>
    /// Setting isOn here only copies the stored choices into the toggles.
    /// </summary>
    public void SetUp(bool isMusicOn, bool isVibrateOn)
    {
        music.isOn = isMusicOn;
        vibrate.isOn = isVibrateOn;
    }

    public void OnToggleMusicChange(Toggle toggle)
    {
        DataUtil.SetMusic(toggle.isOn);

        // The music volume is either full or silent: 1 when on, 0 when off.
        SoundManager.SetVolume(toggle.isOn ? 1 : 0);
    }

    public void OnToggleVibrateChange(Toggle toggle)
    {
        DataUtil.SetVibrate(toggle.isOn);

        // The vibration choice is saved and also passed to the vibration controller.
        SingletonDontDestroy<VibrateController>.Instance.SetVibrate(toggle.isOn);
    }

    public void OnTouchHomeButton()
    {
        Hide();
    }

    public void OnTouchCreditButton()
    {
        SingletonDontDestroy<PopupManager>.Instance.ShowMessage("Music: Hey - Bensound.com", "OK");
    }
}
