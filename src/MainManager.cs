/*
 * Drives the main menu scene. Start shows the saved gold and dia, settles any running
 * double-production bonus, initializes each popup, and opens the popup chosen by the static status
 * field. Only one popup is tracked in activePop, so the gold and dia shortcuts close any other
 * open popup before switching to the shop. A coroutine checks the troupe every 30 seconds and
 * shows the exclamation mark once any troupe is full. status and isPopupAD are static, so they
 * keep their values across scene loads; whatever sets them beforehand decides the opening popup
 * and whether an ad shows.
 */
using UnityEngine;
using System.Collections;
using System;

public class MainManager : SceneManaer
{
    #region Variable
    // UI refers
    public Popup readyPop;
    public ShopManager shopPop;
    public Popup troupePop;
    public OptionPop optionPop;
    public GameObject exclamationMark;
    public GameObject newAnimalMark;

    private Popup activePop;

    public LargeCountingLabel goldLabel;
    public CountingLabel diaLabel;

    static public bool isPopupAD = false;

    private static MainManager _instance;
    #endregion


    static public MainStatus status = MainStatus.Main;

    #region property
    static public MainManager Instance
    {
        get { return _instance; }
    }
    #endregion

    #region Function
    void Start() {
        // Instance stays null until this Start has run.
        _instance = this;

        TutorialMainMgr.Instance.Init(this);
        // The labels start at 0 and are then set to the saved amounts.
        goldLabel.InitNumber(0);
        diaLabel.InitNumber(0);

        goldLabel.Number = GameData.user.gold;
        diaLabel.Number = GameData.user.dia;

        CheckDoubleProductionItem();

        AudioManager.Instance.PlayBGM(SoundList.Instance.BGM_MAIN);

        // Every last-used item flag is cleared on entering the menu.
        for (int i = 0; i < GameData.inGameData.lastUseItem.Length; i++) GameData.inGameData.lastUseItem[i] = false;

        // The flag is cleared before the ad call, so each setting of it shows at most one ad.
        if (isPopupAD)
        {
            isPopupAD = false;
            AdMobMgr.Instance.PopAD();
        }


        readyPop.Init();
        readyPop.GetComponent<StageSelectMgr>().Init();
        shopPop.Init();
        troupePop.Init();
        optionPop.Init();

        SkillInfo skillInfo = new SkillInfo();
        skillInfo.Load();
        StartCoroutine("TroupeChecker");

        UpdateNewAnimalMark();

        // During the TroupeStart tutorial step, a new animal whose troupe data at index 1 is
        // marked new forces the troupe popup open, whatever status held.
        if(GameData.user.tutorialStep == TutorialStep.TroupeStart) {
            if (GameData.troupe.getNewAnimal) {
                TroupeData tmpData = GameData.troupe.GetTroupeData(1);

                if (tmpData != null) {
                    if (tmpData.isNew) {
                        MainManager.status = MainStatus.Troupe;
                    }
                }
            }
        }

        // Main leaves every popup closed.
        switch(MainManager.status) {
            case MainStatus.Main:
                break;

            case MainStatus.Ready:
                GameStart();
                break;

            case MainStatus.Troupe:
                OnClickTroupe();
                break;
        }
    }

    private void UpdateNewAnimalMark() {
        
        newAnimalMark.SetActive(GameData.troupe.getNewAnimal);
    }

    public void OnClickRanking()
    {
        AdMobMgr.Instance.PopAD();
    }

    public void OnClickAchievement()
    {
        AudioManager.Instance.Play(SoundList.Instance.FX_BTN_POPUP);
		GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
    }

    public void OnClickTroupe()
    {
        activePop = troupePop;

        troupePop.Pop();


        SetExclamationMartActive(false);
        newAnimalMark.SetActive(false);
    }

    public void SetExclamationMartActive(bool isActive)
    {
        exclamationMark.SetActive(isActive);
    }

    public void DoubleProductionGoldEnd()
    {
        StartCoroutine("TroupeChecker");
    }

    public void OnCloseTroupe()
    {
        troupePop.Close();
        StartCoroutine("TroupeChecker");   
    }

    public void OnClickSignOut()
    {
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
    }

    public void OnClickOption()
    {
        AudioManager.Instance.Play(SoundList.Instance.FX_BTN_POPUP);

        activePop = optionPop;
        optionPop.Pop();
    }

    public void GameStart()
    {
        activePop = readyPop;
        readyPop.Pop();
        AudioManager.Instance.Play(SoundList.Instance.FX_BTN_GAME_START);
    }

    public void OnClickShop()
    {
        activePop = shopPop;
        shopPop.Pop();
    }

    public void OnClickGoldPlus()
    {
        // A different popup is closed first. If the shop is already active it stays open and only
        // OpenGoldShop is called on it.
        if(activePop != null && activePop != shopPop) activePop.Close();

        activePop = shopPop;
        shopPop.OpenGoldShop();
    }

    public void OnClickDiaPlus()
    {
        if (activePop != null && activePop != shopPop) activePop.Close();

        activePop = shopPop;
        shopPop.OpenDiaShop();
    }

    /// <summary>
    /// Wipes and saves the data, then reloads MainScene so that Start runs again on the fresh data.
    /// </summary>
    public void OnClickResetData() {
        GameData.ResetData();
        GameData.SaveAll();
        Application.LoadLevel("MainScene");
    }

    public void AllPopupClose() {
        // Closes only the popup last recorded in activePop.
        if (activePop != null) activePop.Close();
    }    

    private void CheckDoubleProductionItem()
    {
        if(GameData.troupe.useDoubleProduction)
        {
            DateTime now = DateTime.Now;
            // If the end time has passed, gold is granted up to the end time and the bonus is
            // switched off and saved. Otherwise gold is granted up to now, and DoubleProduction
            // carries the rest on to the end time.
            if(GameData.troupe.endTimeDoubleProduction.CompareTo(now) <= 0)
            {
                GameData.troupe.GetDoubleGoldAll(GameData.troupe.endTimeDoubleProduction);
                GameData.user.Save();
                goldLabel.Number = GameData.user.gold;

                GameData.troupe.useDoubleProduction = false;
                GameData.troupe.Save();
            }
            else
            {
                GameData.troupe.GetDoubleGoldAll(now);
                GameData.user.Save();
                goldLabel.Number = GameData.user.gold;

                DoubleProduction.Instance.ReloadDoubleProduction(goldLabel, now, GameData.troupe.endTimeDoubleProduction);
            }
        }
    }

    /// <summary>
    /// Checks at once and then every 30 seconds while the mark is hidden. The loop ends once the
    /// mark shows, so the places that hide it or close the troupe start this coroutine again by
    /// name.
    /// </summary>
    private IEnumerator TroupeChecker()
    {
        while(!exclamationMark.activeSelf)
        {
			if (GameData.troupe.GetFullTroupeCount() > 0)
            {
                SetExclamationMartActive(true);
            }

            yield return new WaitForSeconds(30f);
        }
    }
    
    #endregion
}
