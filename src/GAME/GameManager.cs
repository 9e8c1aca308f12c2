/*
 * Runs one play session of the block-matching stage. Start loads shared data if needed, and
 * InitGame applies skill levels, sets up the stage, monster, popups and combo checker, and routes
 * every board and spare block press to OnClickBlock. It then plays the ready animation, which
 * calls GameStart. Outside the tutorial, GameStart launches the PlayTimer and HintTimer
 * coroutines, and matched groups and item blocks are turned into damage by GetScore, added to the
 * score and used to hit the monster. The status and canTouchBlock fields gate clicks and timers,
 * and GameOver, reached when time runs out or a boss is beaten, records rewards, progress and
 * achievements and shows the ending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GAME;
using System;

namespace GAME
{
    public class GameManager : SceneManaer 
    {
        public BlockManager blockMgr;
        public Timer timer;
        public LargeCountingLabel scoreLabel;

        public Popup pausePop;
        public ConfirmPopup confirmPop;
        public ConfirmPopup highscorePop;
        public ResultPopup resultPopup;

        public MonsterMgr monsterMgr;
        public DamageEffectManager dmgMgr;

        public ReadyGo readyAni;

        public GameObject redWarning;
        public GameObject lastPowerEffect;
        public EndingMgr endingMgr;

        public CatchFXMgr catchFx;

        /// <summary>
        /// Combo count handed to the combo checker in InitGame as the fever-mode condition.
        /// </summary>
        public int feverComboCnt = 10;

        /// <summary>
        /// Seconds of idle play before a hint appears, counted only while unpaused and touchable.
        /// HintTimer adds hintCheckTick per tick, so with 3 and 1 the hint shows on the third idle
        /// tick. Any accepted click resets the count.
        /// </summary>
        public float hintDelay = 3f;

        float hintCheckTime = 0f;

        float hintCheckTick = 1f;

        /// <summary>
        /// Set by GameOver from UpdateHighScore and read later by HighscoreCheck to choose between
        /// the high-score popup and the result popup.
        /// </summary>
        bool isNewHighScore;

        /// <summary>
        /// Begins as Pause, becomes Ready in InitGame and Play in GameStart; once it is GameOver,
        /// the loops of both coroutines end.
        /// </summary>
        GAME_STATUS status = GAME_STATUS.Pause;

        ComboChecker comboChecker;
        GameData.StageData stageData;

        /// <summary>
        /// Cleared while a match or item is being resolved, on pause and at game over;
        /// OnDropComplete sets it again only when the board still has a hint.
        /// </summary>
        bool canTouchBlock;           //블럭 터치 가능한지

        public bool IsFeverMode
        {
            get
            {
                return comboChecker.IsFeverMode;
            }
        }

        bool isAuto;

        #region Key Setting
        /// <summary>
        /// Written by GetScore and read by HitMonster for the damage display, so GetScore must run
        /// before each HitMonster call.
        /// </summary>
        bool isCriticalAttack;

        int skAddTime = 0;
        /// <summary>
        /// Critical chance out of 1000, as IsCriticalAttack uses it; 0 turns criticals off.
        /// </summary>
        int skCriticalChance = 0;
        /// <summary>
        /// Damage multiplier for critical hits; a CriticalPower value of 5000 gives 5000 * 0.0001 +
        /// 1 = 1.5.
        /// </summary>
        float skCriticalPowerRatio = 0f;
        /// <summary>
        /// Flat power bonus that ActLastPower grants once.
        /// </summary>
        int skLastPower = 0;
        /// <summary>
        /// False only while a LastPower skill is owned and its bonus has not fired yet; otherwise
        /// true, which keeps PlayTimer from calling ActLastPower.
        /// </summary>
        bool activeLastPower = true;
        #endregion

        void Start()
        {
            // Covers the scene being opened without the shared data having been loaded earlier.
            if (!GameData.IsLoaded)
            {
                GameData.LoadAll();
                SoundList.Load();
            }
            InitGame();
        }

        public void GameStart()
        {
            status = GAME_STATUS.Play;
            canTouchBlock = true;

            // The two tutorial branches start neither coroutine; TutorialGameStart starts them
            // instead.
            if (GameData.user.tutorialStep == TutorialStep.NotStart)
            {
                TutorialInGameMgr.Instance.FristStep();
            }
            else if (GameData.user.tutorialStep == TutorialStep.BossStageStart)
            {
                TutorialInGameMgr.Instance.BossStageStart();
            }
            else
            {
                StartCoroutine("HintTimer");
                StartCoroutine("PlayTimer");
            }
        }

        /// <summary>
        /// Starts timed play after a tutorial step: it resets the score, restores the highlight,
        /// halves the stage 1 monster's MaxHP, recovers the monster and starts both coroutines.
        /// </summary>
        public void TutorialGameStart()
        {
            scoreLabel.Number = 0;

            monsterMgr.RestoreHighlight();

            if (stageData.StageNumber == 1)
            {
                monsterMgr.CurrentMonster.MaxHP /= 2;           // 튜토리얼 체력 반으로 줄이기
            }

            monsterMgr.RecoveryMonster();

            StartCoroutine("HintTimer");
            StartCoroutine("PlayTimer");
        }

        void Update()
        {
            // Escape goes through OnClickPause, so it toggles between pause and resume.
            if (Input.GetKeyDown(KeyCode.Escape)) OnClickPause();
        }

        /// <summary>
        /// Counts the timer down by frame time, skipping frames while paused, until time runs out
        /// or the game is already over. At 5 seconds left it shows the red warning, and at 10 it
        /// fires the pending LastPower bonus once.
        /// </summary>
        IEnumerator PlayTimer()
        {
            while (status != GAME_STATUS.GameOver && timer.Second > 0f)
            {
                yield return null;

                if (status == GAME_STATUS.Pause) continue;

                timer.Second -= Time.deltaTime;

                if (!redWarning.activeSelf && timer.Second <= 5f) redWarning.SetActive(true);

                if (!activeLastPower && timer.Second <= 10f) ActLastPower();
            }

            // Clamps the negative overshoot of the last frame, for example 0.01 - 0.016 = -0.006
            // becomes 0. GameOver is skipped if a boss kill has already ended the game.
            timer.Second = 0f;

            if (status != GAME_STATUS.GameOver) GameOver();
        }

        /// <summary>
        /// While isAuto is set, clicks a random block from the hint list every autoTime seconds,
        /// with the same Play and touch checks as a real click.
        /// </summary>
        IEnumerator AutoPlay(float autoTime)
        {
            while (status != GAME_STATUS.GameOver && isAuto)
            {
                yield return new WaitForSeconds(autoTime);

                if (status != GAME_STATUS.Play || !canTouchBlock) continue;

                var hintList = blockMgr.GetHintList();
                OnClickBlock(hintList[UnityEngine.Random.Range(0, hintList.Count)]);
            }
        }

        /// <summary>
        /// Ticks every hintCheckTick seconds of scaled time. It counts idle time only while playing
        /// and touchable, and once hintDelay is reached it shows a hint and restarts the count.
        /// </summary>
        IEnumerator HintTimer()
        {
            hintCheckTime = 0f;

            while (status != GAME_STATUS.GameOver)
            {
                yield return new WaitForSeconds(hintCheckTick);

                if (status == GAME_STATUS.Pause || canTouchBlock == false) continue;

                hintCheckTime += hintCheckTick;

                if (hintCheckTime >= hintDelay)
                {
                    ShowHint();
                    hintCheckTime = 0f;
                }
            }
        }

        void ShowHint()
        {
            blockMgr.ShowHint();
        }

        #region 게임 관리 함수

        /// <summary>
        /// The skill loop must finish before the timer's maximum is set. blockPower is reset to the
        /// user's base power first, so bonuses from an earlier session, including LastPower, don't
        /// carry over.
        /// </summary>
        void InitGame()
        {
            TutorialInGameMgr.Instance.Init(this, monsterMgr, blockMgr);

            catchFx.Init(CatchFXEnd);

            scoreLabel.InitNumber(0);

            skAddTime = 0;
            skCriticalChance = 0;
            skCriticalPowerRatio = 0f;
            skLastPower = 0;

            GameData.inGameData.blockPower = GameData.user.blockData.power;
            activeLastPower = true;

            for (int i = 0; i < GameData.user.skillLevel.Length; i++)
            {
                // Skill index i is cast to SkillType; a level of 0 or below leaves that skill's
                // defaults untouched.
                var lv = GameData.user.skillLevel[i];
                if (lv <= 0) continue;

                var type = (SkillType)i;
                var skData = GameData.skillInfo.GetSkillData(type, lv);
                switch (type)
                {
                    case SkillType.AddTime:
                        skAddTime = skData.value;
                        break;
                    case SkillType.CriticalChance:
                        skCriticalChance = skData.value;
                        // CriticalChance writes a 1.5 ratio and CriticalPower writes its own, so
                        // the ratio kept is the one from whichever of the two indices the loop
                        // reaches later.
                        skCriticalPowerRatio = 1.5f;
                        break;
                    case SkillType.CriticalPower:
                        skCriticalPowerRatio = skData.value * 0.0001f + 1f;
                        break;
                    case SkillType.LastPower:
                        // Percent of base power: base 100 with value 30 gives floor(100 * 30 *
                        // 0.01) = 30, which ActLastPower adds later.
                        skLastPower = Mathf.FloorToInt(GameData.user.blockData.power * skData.value * 0.01f);
                        activeLastPower = false;
                        break;
                    case SkillType.BlockPower:
                        // Per-mille of base power: base 100 with value 50 adds floor(100 * 50 *
                        // 0.001) = 5, giving 105.
                        GameData.inGameData.blockPower += Mathf.FloorToInt(GameData.user.blockData.power * skData.value * 0.001f);
                        break;
                }
            }

            // An AddTime value of 5 lengthens the round by 5 seconds over the default maximum.
            timer.SetMaxSecond(Timer.default_max_second + skAddTime);

            status = GAME_STATUS.Ready;

            stageData = GameData.stageInfo.GetStageData(GameData.inGameData.lastStage);

            monsterMgr.InitMonster(stageData, 10);

            dmgMgr.Init(10);

            confirmPop.Init();
            pausePop.Init();
            resultPopup.Init();
            highscorePop.Init();

            isNewHighScore = false;

            #region BlockMgr Init
            blockMgr.InitBlocks();

            Block[,] blocks = blockMgr.GetBlocks();
            for (int i = 0; i < Block.WIDTH_CNT; i++)
            {
                for (int j = 0; j < Block.HEIGHT_CNT; j++)
                {
                    Block block = blocks[i, j];

                    // NGUI calls OnClickBlock by name with this block as its argument, so the
                    // method name must stay as it is; the spare list below gets the same wiring.
                    EventDelegate evDele = new EventDelegate(this, "OnClickBlock");
                    var param = new EventDelegate.Parameter(block);
                    param.expectedType = typeof(Block);
                    evDele.parameters[0] = param;

                    block.GetComponent<UIEventTrigger>().onPress.Add(evDele);
                }
            }

            Block[] spareBlocks = blockMgr.GetSpareList();
            foreach (var spareBlock in spareBlocks)
            {
                EventDelegate evDele = new EventDelegate(this, "OnClickBlock");
                var param = new EventDelegate.Parameter(spareBlock);
                param.expectedType = typeof(Block);
                evDele.parameters[0] = param;

                spareBlock.GetComponent<UIEventTrigger>().onPress.Add(evDele);
            }
            #endregion

            // After blocks finish dropping, OnDropComplete decides whether touch is enabled again.
            blockMgr.SetDropEndEventListener(OnDropComplete);

            AudioManager.Load();

            comboChecker = transform.GetComponent<ComboChecker>();
            comboChecker.SetFeverCondition(feverComboCnt);
            comboChecker.CheckStart();

            // ReadyGo keeps GameStart and invokes it from its own GameStart.
            readyAni.Play(GameStart);
        }

        #endregion

        #region Event Handler
        /// <summary>
        /// In fever mode, plays the koong effect after every drop. Touch comes back only if the new
        /// board has at least one hint; otherwise the board stays locked and an error is logged.
        /// </summary>
        public void OnDropComplete()
        {
            if (IsFeverMode) blockMgr.PlayKoong();

            if (blockMgr.GetHintList().Count != 0) canTouchBlock = true;
            else
            {
                canTouchBlock = false;
                Debug.LogError("블럭 색깔 바꾸기 문제 생긴듯 합니다. ");
            }
        }

        /// <summary>
        /// Any accepted press resets the idle hint counter, even a miss. A group of three or more
        /// same symbols, or an item block, counts toward the combo and sends a heart to the
        /// monster. Anything else is a miss, which plays the miss sound and is reported to the
        /// combo checker.
        /// </summary>
        public void OnClickBlock(Block block)
        {
            if (status != GAME_STATUS.Play || !canTouchBlock) return;

            hintCheckTime = 0f;

            if (block.sameSymbolList != null && block.sameSymbolList.Count >= 3)
            {
                comboChecker.UpdateCombo();
                RemoveBlock(block.sameSymbolList);
                blockMgr.ShootHeart(block, monsterMgr.GetTargetPosition());
            }
            else if (block.IsItem)
            {
                comboChecker.UpdateCombo();
                UseItem(block);
                blockMgr.ShootHeart(block, monsterMgr.GetTargetPosition());
            }
            else
            {
                AudioManager.Instance.Play(SoundList.Instance.FX_MISS_MATCH);
                comboChecker.MissClick();
                blockMgr.MissClick(block);
            }
        }

        void UseItem(Block itemBlock)
        {
            // Touch stays off until OnDropComplete turns it back on.
            canTouchBlock = false;

            if (itemBlock.Symbol == SYMBOL.EasyCombo)
            {
                comboChecker.UseEasyCombo();
            }
            // UseItemBlock returns the block count that GetScore turns into damage; item hits
            // always count as big hits.
            LargeInt damage = GetScore(blockMgr.UseItemBlock(itemBlock, IsFeverMode));
            scoreLabel.Number += damage;

            HitMonster(damage, true);
        }

        void RemoveBlock(List<Block> removeList)
        {
            canTouchBlock = false;

            if (IsFeverMode)
            {
                AudioManager.Instance.Play(SoundList.Instance.FX_BLOCK_FEVER_MATCH);
            }
            else
            {
                AudioManager.Instance.Play(SoundList.Instance.FX_BLOCK_MATCH);
            }

            // DestroyBlocks returns the block count that GetScore turns into damage; the same
            // value goes to the score label and the monster.
            LargeInt damage = GetScore(blockMgr.DestroyBlocks(removeList, IsFeverMode));
            scoreLabel.Number += damage;

            HitMonster(damage, false);
        }

        /// <summary>
        /// Shows the damage, then lets the monster manager apply it. A true result starts the catch
        /// effect and ends the heart effect, and on a boss stage ends the game at once.
        /// </summary>
        void HitMonster(LargeInt damage, bool isBigHit)
        {
            dmgMgr.ShowDamage(damage, isCriticalAttack);
            if (monsterMgr.HitMonster(damage, isBigHit))
            {
                CatchFXStart();
                dmgMgr.EndHeartEffect();

                // 보스 스테이지는 몬스터 체력 소진시 게임 오버
                if (stageData.IsBossStage)
                {
                    GameOver();
                }
            }
        }

        void CatchFXStart()
        {
            // A time scale of 0.75 slows everything that runs on scaled time, including the
            // PlayTimer countdown and HintTimer's WaitForSeconds. CatchFXEnd, registered with
            // catchFx in InitGame, restores it to 1.
            Time.timeScale = 0.75f;
            catchFx.Play();
        }

        void CatchFXEnd()
        {
            Time.timeScale = 1f;
        }

        LargeInt GetScore(int blockCnt)
        {
            var comboPoint = comboChecker.GetComboPoint();
            // 4 blocks with power 105, item power 0 and combo point 1.2 give floor(4 * 105 * 1.2)
            // = 504; a critical at ratio 1.5 turns that into 756.
            int resultDamage = Mathf.FloorToInt(blockCnt * (GameData.inGameData.blockPower + GameData.inGameData.blockItemPower) * comboPoint);
            // Reset before every roll so an earlier critical doesn't carry into this hit's
            // display.
            isCriticalAttack = false;
            if (IsCriticalAttack())
            {
                isCriticalAttack = true;
                resultDamage = Mathf.FloorToInt(resultDamage * skCriticalPowerRatio);
            }

            return resultDamage;
        }

        bool IsCriticalAttack()
        {
            if (skCriticalChance == 0) return false;

            // Weights are {chance, 1000 - chance}, so a value of 50 gives {50, 950}; index 0 means
            // a critical.
            var chanceArray = new int[] { skCriticalChance, 1000 - skCriticalChance };
            var selectIdx = RandomChance.GetRandomIndex(chanceArray);

            return selectIdx == 0;
        }

        #endregion

        #region UI 버튼 클릭 이벤트 처리

        /// <summary>
        /// Works as a toggle: while paused it resumes. Otherwise it pauses only from Play, hiding
        /// the blocks and pausing the combo checker.
        /// </summary>
        public void OnClickPause()
        {
            if (status == GAME_STATUS.Pause)
            {
                OnClickResume();
                return;
            }

            if (status != GAME_STATUS.Play) return;

            canTouchBlock = false;
            blockMgr.SetVisiable(false);

            comboChecker.Pause();
            status = GAME_STATUS.Pause;
            pausePop.Pop();
        }

        public void OnClickResume()
        {
            // Resumes only from Pause, then restores play through OnClickRestart.
            if (status != GAME_STATUS.Pause) return;

            AudioManager.Instance.Play(SoundList.Instance.FX_BTN_POPUP);

            pausePop.Close();
            comboChecker.Resume();

            OnClickRestart();
        }

        /// <summary>
        /// Sets Play and touch without checking the current status.
        /// </summary>
        public void OnClickRestart()
        {
            canTouchBlock = true;
            blockMgr.SetVisiable(true);
            status = GAME_STATUS.Play;
        }

        /// <summary>
        /// The confirm popup is shared, so both button lists are cleared before the new handlers
        /// are added; cancel resumes play and closes the popup. Only the pause popup's object is
        /// hidden, and status stays Pause until a choice is made.
        /// </summary>
        public void OnClickEndGame()
        {
            confirmPop.confirmBtn.onClick.Clear();
            confirmPop.confirmBtn.onClick.Add(new EventDelegate(EndGame));

            confirmPop.cancelBtn.onClick.Clear();
            confirmPop.cancelBtn.onClick.Add(new EventDelegate(OnClickResume));
            confirmPop.cancelBtn.onClick.Add(new EventDelegate(confirmPop.Close));

            confirmPop.Pop();

            pausePop.gameObject.SetActive(false);
        }

        public void EndGame()
        {
            // A static field set before the load, so it still holds its value when MainScene
            // starts.
            MainManager.status = MainStatus.Ready;
            LoadLevel("MainScene");
        }

        public void GoToMain()
        {
            MainManager.status = MainStatus.Main;
            LoadLevel("MainScene");
        }

        void GoToTroupe()
        {
            MainManager.status = MainStatus.Troupe;
            LoadLevel("MainScene");
        }

        public void OnClickResultOkBtn()
        {
            // Goes to the troupe view when a new animal was gained, otherwise to the main screen.
            if (GameData.troupe.getNewAnimal) GoToTroupe();
            else GoToMain();
        }

        public void OnClickGoToMain()
        {
            confirmPop.confirmBtn.onClick.Clear();
            confirmPop.confirmBtn.onClick.Add(new EventDelegate(GoToMain));

            confirmPop.cancelBtn.onClick.Clear();
            confirmPop.cancelBtn.onClick.Add(new EventDelegate(OnClickResume));
            confirmPop.cancelBtn.onClick.Add(new EventDelegate(confirmPop.Close));

            confirmPop.Pop();

            pausePop.gameObject.SetActive(false);
        }

        #endregion

        #region 게임 종료
        /// <summary>
        /// Setting GameOver first blocks clicks and ends the coroutine loops. StopCoroutine with a
        /// name stops only coroutines started with that same string, which is how both of these
        /// were started.
        /// </summary>
        void GameOver()
        {
            canTouchBlock = false;
            status = GAME_STATUS.GameOver;
            redWarning.SetActive(false);
            MainManager.isPopupAD = true;

            StopCoroutine("PlayTimer");
            StopCoroutine("HintTimer");

            AudioManager.Instance.StopBGM();
            AudioManager.Instance.Play(SoundList.Instance.FX_TIME_UP);

            timer.GameOver();

            // UpdateHighScore reports whether this score beat the stored high score.
            isNewHighScore = GameData.inGameData.UpdateHighScore(scoreLabel.Number);

            Dictionary<int, int> anmlDic = monsterMgr.GetKillCount();
            int killCount = 0;
            bool isGetAnml = false;
            Dictionary<int, int> newCountList = new Dictionary<int, int>();
            // Runs parallel to newCountList: both are filled in anmlDic's key order and go to the
            // result popup together.
            bool[] anmlIsMax = new bool[anmlDic.Count];

            int anmlIdx = 0;
            foreach (var anmlID in anmlDic.Keys)
            {
                killCount += anmlDic[anmlID];

                if (anmlDic[anmlID] > 0)
                {
                    // Stores AddAnimal's return value for each caught animal; animals with no
                    // kills get 0 and are never marked max.
                    newCountList.Add(anmlID, GameData.troupe.AddAnimal(anmlID, anmlDic[anmlID]));
                    anmlIsMax[anmlIdx] = GameData.troupe.GetTroupeData(anmlID).IsMaxAnimal();
                    isGetAnml = true;
                }
                else
                {
                    newCountList.Add(anmlID, 0);
                    anmlIsMax[anmlIdx] = false;
                }
                anmlIdx++;
            }

            resultPopup.SetData(scoreLabel.Number, newCountList, anmlIsMax);

            if (isGetAnml)
            {
                GameData.troupe.Save();
            }

            // Both halves reduce to killCount > 0, so catching any animal clears the stage;
            // clearStage is only ever raised.
            if ((!stageData.IsBossStage && killCount > 0) || (stageData.IsBossStage && killCount > 0))
            {
                if (GameData.inGameData.clearStage < stageData.StageNumber)
                {
                    GameData.inGameData.clearStage = stageData.StageNumber;
                    GameData.inGameData.Save();
                }
                
                if (stageData.IsBossStage)
                {
                    // At stage 5, a boss clear completes the tutorial from either boss tutorial
                    // step.
                    if (stageData.StageNumber == 5)
                    {
                        if (GameData.user.tutorialStep == TutorialStep.BossStageStart || GameData.user.tutorialStep == TutorialStep.BossStageNoneClear)
                        {
                            GameData.user.tutorialStep = TutorialStep.Complete;
                            GameData.user.Save();
                        }
                    }

                    // Clear appears 1.7 seconds later through Invoke, which runs on scaled time.
                    endingMgr.Clear(1.7f);
                }
                else
                {
                    endingMgr.TimeUp();
                }
            }
            else
            {
                if (stageData.IsBossStage)
                {
                    // A first boss failure in the tutorial moves it to BossStageNoneClear, and a
                    // later clear still completes the tutorial from that step.
                    if (stageData.StageNumber == 5 && GameData.user.tutorialStep == TutorialStep.BossStageStart)
                    {
                        GameData.user.tutorialStep = TutorialStep.BossStageNoneClear;
                        GameData.user.Save();
                    }
                    // A failed boss plays the angry animation, then the ordinary time-up ending.
                    monsterMgr.Angry();
                }
                endingMgr.TimeUp();
            }

            // Max combo is saved and reported only when it beats the stored record.
            if (comboChecker.MaxCombo > GameData.inGameData.maxCombo)
            {
                GameData.inGameData.maxCombo = comboChecker.MaxCombo;
                GameData.inGameData.Save();
                Singleton<AchieveMgr>.Instance.UpdateMaxCombo(GameData.inGameData.maxCombo);
            }

            // Play time and high score achievements are sent only for a logged-in user.
            if(GameData.user.IsLogin)
            {
                Singleton<AchieveMgr>.Instance.UpdatePlayTIme();

                if (isNewHighScore == true)
                {
                    Singleton<AchieveMgr>.Instance.UpdateHighscore(scoreLabel.Number);
                }
            }
        }

        /// <summary>
        /// Fires once: it sets activeLastPower and adds the flat bonus to blockPower for the rest
        /// of the round. LastPowerFXEnd hides the effect again.
        /// </summary>
        void ActLastPower()
        {
            if (activeLastPower) return;

            lastPowerEffect.SetActive(true);

            activeLastPower = true;
            GameData.inGameData.blockPower += skLastPower;
        }

        public void LastPowerFXEnd()
        {
            lastPowerEffect.SetActive(false);
        }

        /// <summary>
        /// With a new high score, shows its popup and music; otherwise goes straight to the result
        /// popup.
        /// </summary>
        public void HighscoreCheck()
        {
            if (isNewHighScore)
            {
                highscorePop.Content = GameData.inGameData.hightScore.ToSympleString();
                highscorePop.Pop();
                AudioManager.Instance.PlayBGM(SoundList.Instance.BGM_BEST_SCORE);
            }
            else
            {
                PopupResult();
            }
        }

        public void PopupResult()
        {
            // During the troupe tutorial, a gained animal triggers the tutorial's result step
            // before the result popup opens.
            if (GameData.user.tutorialStep == TutorialStep.TroupeStart)
            {
                if (GameData.troupe.getNewAnimal)
                {
                    TutorialInGameMgr.Instance.GameResult();
                }
            }

            resultPopup.Pop();
        } 
        #endregion
    }
}
