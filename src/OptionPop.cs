/*
 * An options popup whose toggle buttons mirror and switch the AudioManager's music and effect
 * settings, plus an exit button that quits the app.
 */
using UnityEngine;

public class OptionPop : Popup
{
    public ToggleButton bgmBtn;
    public ToggleButton efxBtn;

    void Awake()
    {
        bgmBtn.IsOn = AudioManager.Instance.IsBGMOn;
        efxBtn.IsOn = AudioManager.Instance.IsEFXOn;
    }

    public void OnClickBGMBtn()
    {
        // The toggled state is passed to AudioManager, and turning music back on restarts the main
        // BGM.
        AudioManager.Instance.SetBGMOn(bgmBtn.Toggle());
        if (bgmBtn.IsOn)
        {
            AudioManager.Instance.PlayBGM(SoundList.Instance.BGM_MAIN);
        }
    }

    public void OnCliCKEFXBtn()
    {
        AudioManager.Instance.SetETCOn(efxBtn.Toggle());
    }

    public void OnClickExit()
    {
        AudioManager.Instance.Play(SoundList.Instance.FX_BTN_POPUP);
        Application.Quit();
    }
}
