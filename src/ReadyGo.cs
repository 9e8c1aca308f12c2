/*
 * Runs the ready-go intro. Play stores the start callback, plays the ready sound and in-game
 * music, and shows the object. GameStart plays the go sound and calls the stored callback, and End
 * hides the object.
 */
using UnityEngine;
using GAME;

public class ReadyGo : MonoBehaviour 
{
    GAME.EventFunction gameStart;

    public UISprite sprite;
    public UISprite readySprite;
    public UISprite goSprite;

    public Vector3 readyPosition = new Vector3(360f, -500f, 0f);
    public Vector3 goPosition = new Vector3(360f, -700f, 0f);

    public void GameStart()
    {
        AudioManager.Instance.Play(SoundList.Instance.FX_GO);
        gameStart();
    }

    public void Play(GAME.EventFunction gameStart)
    {
        this.gameStart = gameStart;
        AudioManager.Instance.Play(SoundList.Instance.FX_READY);
        AudioManager.Instance.PlayBGM(SoundList.Instance.BGM_IN_GAME);
        gameObject.SetActive(true);
    }

    public void End()
    {
        gameObject.SetActive(false);
    }
}
