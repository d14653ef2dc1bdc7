/*
 * Runs the result screen shown after a stage. Awake reads the played stage and final score from
 * UserInfoManager, picks how far the star gauge fills, and prepares the sounds, buttons,
 * first-clear reward and quest panel. Each frame, Update plays a staged animation. Random score
 * and quest digits roll from the start. On success the gauge fills once OnActionStateExit starts
 * it, while a failure jumps straight to the real values. SetResultInfo then writes the real
 * numbers once, and SecondStepAction shrinks the high-score and coin labels into place. A tap
 * jumps to the end, and each exit handler closes the banner ad, commits a finished quest and
 * unloads this scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ResultSceneUIMgr : MonoBehaviour
{
    /// <summary>
    /// These are positions in the SoundClip array, so the six values must match the order the clips
    /// are assigned to that six-slot array.
    /// </summary>
    private enum eSoundClipIndex
    {
        eSoundClipIndex_Btn = 0,
        eSoundClipIndex_Win = 1,               
        eSoundClipIndex_Lose = 2,
        eSoundClipIndex_RollingNumber = 3,
        eSoundClipIndex_GetStar = 4,
        eSoundClipIndex_QuestComplete = 5,
    }

    /// <summary>
    /// Awake fills only the Btn and Battle slots. Keeping the rolling-number sound on its own
    /// source lets SetResultInfo stop it without cutting other sounds.
    /// </summary>
    private AudioSource[] EffectAudio = new AudioSource[(int)ConstDef.eSoundType.eSoundType_Max];


    public AudioClip[] SoundClip = new AudioClip[6];

    public Text Score;
    public Text High;
    public Text Coin;

    private StageData CurrentStage;
    public bool IsSuccess = true;

    private float dTime;

    public Image StarGaugeBar;
    public float StarGaugeSpeed = 1.2f;

    private float CurrPercent;
    /// <summary>
    /// This is the gauge target: 0.33, 0.66 or 1.0. The default 0.33 stays when the score is below
    /// ClearConditionScore1.
    /// </summary>
    private float LimitPercent = 0.33f;

    private bool IsStarGaugeAction;

    /// <summary>
    /// These flags make the 0.33 and 0.66 crossings each play the star sound only once while the
    /// gauge keeps filling.
    /// </summary>
    private bool[] IsPlayGetStarSnd = new bool[2];

    private bool IsPlayScoreActionSnd;

    /// <summary>
    /// This is set by the first SetResultInfo call. It makes later calls return at once and enables
    /// SecondStepAction.
    /// </summary>
    private bool IsSetResultInfo;

    /// <summary>
    /// This starts true, so the digits roll from the first frame. It is cleared when the gauge
    /// reaches its limit, on failure, or on skip.
    /// </summary>
    private bool IsFirstStepAction = true;

    /// <summary>
    /// Once true, Update runs no animation at all. It is set by a tap or when the coin label
    /// reaches full size.
    /// </summary>
    private bool IsSkip;

    /// <summary>
    /// Both labels start three times their size and shrink to 1 in SecondStepAction.
    /// </summary>
    private float HighScaleValue = 3.0f;
	private float CoinScaleValue = 3.0f;

	private int CurrentScore;
    /// <summary>
    /// This is the range for the fake rolling score. Awake widens it to match the digit count of
    /// the real score.
    /// </summary>
    private int ScoreMinRand = 1;
    private int ScoreMaxRand = 10;

	public GameObject ReviewPanel;
    /// <summary>
    /// This is the stage index whose first clear opens the review panel.
    /// </summary>
    private int ReviewPanelOpenStage = 8;

    private const string GOLD_ICON_PATH = "UI/icon_gold";
    /// <summary>
    /// Formatted with an item type number; type 2 gives "UI/icon_item2".
    /// </summary>
    private const string ITEM_ICON_PATH = "UI/icon_item{0:0}";
    public GameObject RewardInfo;
    public Image RewardItemIcon;
    public Text RewardItemCount;

    public GameObject NormalStageBtn;
    public GameObject InfiniteStageBtn;
    public GameObject QuestPanel;
    public GameObject Effect_QuestComplete;

    public Text QuestName;
    public Image QuestRewardIcon;
    public Text QuestRewardAmount;
    public Image QuestProgressGauge;
    public Text QuestProgressPercent;
    public Image QuestProgressComplete;
    public Text QuestClear;
    public GameObject QuestAdsView;

    /// <summary>
    /// SetResultInfo sets this. QuestComplete commits the quest only when it is true.
    /// </summary>
    private bool IsQuestComplete;

    /// <summary>
    /// These are kept so RefreshUiAfterAdsView can grant the quest reward a second time.
    /// </summary>
    private int CompleteQuestRewardType;
    private int CompleteQuestRewardAmount;

    /// <summary>
    /// This is the progress before this play. FirstStepAction eases it toward CurrentQuestAchieve
    /// each frame to animate the gauge.
    /// </summary>
    private float BeforeQuestAchieve;
    private float CurrentQuestAchieve;
    private float CurrentQuestCondition;

    private int QuestAchieveMinRand = 1;
    private int QuestAchieveMaxRand = 10;

    private void Awake()
    {
        // There are two sources on this object. SetResultInfo stops only the Battle one, which
        // plays the rolling sound.
        EffectAudio[(int)ConstDef.eSoundType.eSoundType_Btn] = gameObject.AddComponent<AudioSource>();
        EffectAudio[(int)ConstDef.eSoundType.eSoundType_Battle] = gameObject.AddComponent<AudioSource>();

        CurrentStage = UserInfoManager.GetInstance().GetPlayStageData();
		CurrentScore = UserInfoManager.GetInstance().GetResultScore();

		// The higher threshold is tested first. For example, with Score1 3000, Score2 5000 and a
		// score of 4000, the first test fails and the second sets 0.66.
		if (CurrentScore >= CurrentStage.ClearConditionScore2)
		{
			LimitPercent = 1.0f;
		}
		else if (CurrentScore >= CurrentStage.ClearConditionScore1)
		{
			LimitPercent = 0.66f;
		}

        //Score Text 값 위한 난수(Rand) 설정.
        int digit = 0; // 숫자의 자릿수
        int temp = CurrentScore; // 임시의 숫자 변수
        // This counts decimal digits, so 4321 gives 4, and a score of 0 gives 0.
        while (temp > 0)
        {
            ++digit;
            temp = temp / 10;
        }
        // For 4 digits this multiplies three times: Min becomes 1000 and Max 10000, then 9999.
        // Random.Range excludes its int maximum, so rolls run 1000 to 9998. With 0 or 1 digit the
        // range stays 1 to 9.
        for (int i = 1; i < digit; ++i)
        {
            ScoreMinRand *= 10;
            ScoreMaxRand *= 10;
        }
        ScoreMaxRand -= 1;

        // The high-score and coin labels stay invisible and enlarged until SecondStepAction or a
        // skip reveals them.
        High.color = new Color(High.color.r, High.color.g, High.color.b, 0.0f);
        Coin.color = new Color(Coin.color.r, Coin.color.g, Coin.color.b, 0.0f);

        High.transform.localScale = new Vector3(HighScaleValue, HighScaleValue, HighScaleValue);
		Coin.transform.localScale = new Vector3(CoinScaleValue, CoinScaleValue, CoinScaleValue);

        // Nothing in this class assigns IsSuccess, so this reads the value set on the component.
        if (IsSuccess)
        {
            PlaySnd((int)ConstDef.eSoundType.eSoundType_Btn, (int)eSoundClipIndex.eSoundClipIndex_Win);

            // Infinite mode gets no first-clear reward and shows its own button set.
            if (UserInfoManager.GetInstance().GetPlayStageType() != (int)ConstDef.eGameMode.eGameMode_Infinite)
            {
                if (UserInfoManager.GetInstance().GetFirstPlay())
                {
                    InitFirstRewardInfo();

                    // The review panel appears only on the first clear of the stage matching
                    // ReviewPanelOpenStage.
                    if (CurrentStage.Index == ReviewPanelOpenStage)
                    {
                        //새로 키운다.
                        ReviewPanel.SetActive(true);
                    }
                }

                NormalStageBtn.SetActive(true);
                InfiniteStageBtn.SetActive(false);
            }
            else
            {
                NormalStageBtn.SetActive(false);
                InfiniteStageBtn.SetActive(true);
            }

            // The banner is shown only on success. Every exit handler and OnQuestInfo close it.
            AdsManager.GetInstance().ShowExtraResultBannerAds();
        }
        else
        {
            PlaySnd((int)ConstDef.eSoundType.eSoundType_Btn, (int)eSoundClipIndex.eSoundClipIndex_Lose);
        }

        // This must run before the scaling below, because it sets CurrentQuestAchieve.
        InitQuestInfo();

        //Quest Progress Percent 값 위한 난수(Rand) 설정.
        digit = 0; // 숫자의 자릿수
        // This uses the same digit scaling for the quest counter. For example, progress 35 gives
        // Min 10 and Max 99, so rolls run 10 to 98.
        temp = (int)CurrentQuestAchieve; // 임시의 숫자 변수
        while (temp > 0)
        {
            ++digit;
            temp = temp / 10;
        }
        for (int i = 1; i < digit; ++i)
        {
            QuestAchieveMinRand *= 10;
            QuestAchieveMaxRand *= 10;
        }
        QuestAchieveMaxRand -= 1;

        // This tells the shared quest panel it is opened from the result screen rather than the
        // main menu.
        QuestPanel.GetComponent<Quest>().m_IsMainMenu = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Back is ignored while the quest panel is open. Otherwise it leaves like OnMissionList,
        // but without the stage-type reset or the skippable ad.
        if (Input.GetKeyDown(KeyCode.Escape) && QuestPanel != null && QuestPanel.activeSelf == false)
        {
            //광고 내리고
            AdsManager.GetInstance().CloseExtraResultBannerAds();

            QuestComplete();

            //씬 닫고
            SceneManager.UnloadSceneAsync(gameObject.scene);

            //이른 메뉴씬 활성화
            GameObject _Director = GameObject.Find("_Director");
            MainMenu _MainMenu = _Director.GetComponent<MainMenu>();
            _MainMenu.SetActiveScene();
        }

        // Only the first tap does anything. InitDataForSkip sets IsSkip, so later taps fall
        // through.
        if (Input.GetMouseButtonDown(0))
        {
            if (!IsSkip)
            {
                InitDataForSkip();
            }
        }

        // Order matters here. If the gauge reaches its limit this frame, SetResultInfo runs first,
        // FirstStepAction then returns, and SecondStepAction starts in the same frame.
        if (!IsSkip)
        {
            if (IsSuccess)
            {
                StarGaugeAction();
            }

            FirstStepAction();
            SecondStepAction();
        }
    }

    /// <summary>
    /// This runs only after OnActionStateExit enables it. The fill grows by StarGaugeSpeed per
    /// second, so at 1.2 a third takes about 0.28 s and a full gauge about 0.83 s.
    /// </summary>
    private void StarGaugeAction()
    {
        if (!IsStarGaugeAction)
            return;

        CurrPercent += StarGaugeSpeed * Time.deltaTime;

        StarGaugeBar.fillAmount = CurrPercent;

        // The limit is tested before the thresholds, so star sounds match the stars earned. At
        // 0.33 only this branch plays. At 0.66 the 0.33 sound plays, then this one. At 1.0 all
        // three play.
        if (CurrPercent >= LimitPercent)
        {
            PlaySnd((int)ConstDef.eSoundType.eSoundType_Btn, (int)eSoundClipIndex.eSoundClipIndex_GetStar);

            IsStarGaugeAction = false;
            IsFirstStepAction = false;
            SetResultInfo();
        }
        else if (CurrPercent >= 0.66f)
        {
            if (IsPlayGetStarSnd[1] == false)
            {
                IsPlayGetStarSnd[1] = true;
                PlaySnd((int)ConstDef.eSoundType.eSoundType_Btn, (int)eSoundClipIndex.eSoundClipIndex_GetStar);
            }
        }
        else if (CurrPercent >= 0.33f)
        {
            if (IsPlayGetStarSnd[0] == false)
            {
                IsPlayGetStarSnd[0] = true;
                PlaySnd((int)ConstDef.eSoundType.eSoundType_Btn, (int)eSoundClipIndex.eSoundClipIndex_GetStar);
            }
        }
    }

    private void FirstStepAction()
    {
        if (!IsFirstStepAction)
            return;

        // The rolling sound starts once, on the Battle source, so SetResultInfo can stop it alone.
        if (!IsPlayScoreActionSnd)
        {
            IsPlayScoreActionSnd = true;
            PlaySnd((int)ConstDef.eSoundType.eSoundType_Battle, (int)eSoundClipIndex.eSoundClipIndex_RollingNumber);
        }

        //점수 롤링
        int DummyScore = UnityEngine.Random.Range(ScoreMinRand, ScoreMaxRand);
        Score.text = DummyScore.ToString();
        Score.text += " <size=25>pts</size>";

        int DummyQuestAchieve = 0;
        if (CurrentQuestAchieve > 0)
        {
            // Random digits show while the eased value is still below the real progress. Once it
            // has caught up, the real number shows.
            if (CurrentQuestAchieve > BeforeQuestAchieve)
            {
                DummyQuestAchieve = UnityEngine.Random.Range(QuestAchieveMinRand, QuestAchieveMaxRand);
            }
            else
            {
                DummyQuestAchieve = (int)CurrentQuestAchieve;
            }

            // Each frame closes one-fifteenth of the remaining gap, with no deltaTime scaling. For
            // example, from 0 toward 30 it moves to 2, then about 3.87, slowing as it nears the
            // target.
            float QuestProgressGaugeValue = (CurrentQuestAchieve - BeforeQuestAchieve) / 15.0f;
            BeforeQuestAchieve += QuestProgressGaugeValue;
            if (BeforeQuestAchieve > CurrentQuestAchieve)
            {
                BeforeQuestAchieve = CurrentQuestAchieve;
            }

            // The gauge shows the eased value as a fraction of the quest condition.
            QuestProgressGauge.fillAmount = BeforeQuestAchieve / CurrentQuestCondition;
        }
        else
        {
            //퀘스트가 아직 시작이 안되었다.
            QuestProgressGauge.fillAmount = 0.0f;
        }
        QuestProgressPercent.text = DummyQuestAchieve.ToString();
        QuestProgressPercent.text += " / " + CurrentQuestCondition.ToString();
    }

    /// <summary>
    /// High shrinks from 3 to 1 at 12 per second, about 0.17 s. Coin starts after 0.2 s. Setting
    /// IsSkip when Coin finishes ends this step, as a tap does.
    /// </summary>
    private void SecondStepAction()
    {
        if (!IsSetResultInfo)
            return;

        High.color = new Color(High.color.r, High.color.g, High.color.b, 1.0f);
        HighScaleValue -= 12.0f * Time.deltaTime;

        if (HighScaleValue <= 1.0f)
        {
            HighScaleValue = 1.0f;
        }

        High.transform.localScale = new Vector3(HighScaleValue, HighScaleValue, HighScaleValue);

        // dTime only accumulates once results are set, so the coin delay counts from that moment.
        dTime += Time.deltaTime;
        if (dTime > 0.2f)
        {
            Coin.color = new Color(Coin.color.r, Coin.color.g, Coin.color.b, 1.0f);
            CoinScaleValue -= 12.0f * Time.deltaTime;

            if (CoinScaleValue <= 1.0f)
            {
                CoinScaleValue = 1.0f;
                IsSkip = true;
            }

			Coin.transform.localScale = new Vector3(CoinScaleValue, CoinScaleValue, CoinScaleValue);
        }
    }

    /// <summary>
    /// Reached from the gauge limit, from OnActionStateExit on failure, or from a skip. The
    /// IsSetResultInfo guard makes only the first call do any work.
    /// </summary>
    private void SetResultInfo()
    {
        if (IsSetResultInfo)
            return;

        if (CurrentQuestAchieve > CurrentQuestCondition)
        {
            QuestProgressGauge.fillAmount = 1.0f;
        }
        else
        {
            QuestProgressGauge.fillAmount = CurrentQuestAchieve / CurrentQuestCondition;
        }

        QuestProgressPercent.text = CurrentQuestAchieve.ToString() + " / " + CurrentQuestCondition.ToString();

        // Reaching the condition marks the quest complete and saves its reward for the ad
        // doubling. With no reward video ready, the clear label moves to world x 0 and the ad
        // button hides.
        if (CurrentQuestAchieve >= CurrentQuestCondition)
        {
            QuestProgressComplete.gameObject.SetActive(true);

            IsQuestComplete = true;
            CompleteQuestRewardType = UserInfoManager.GetInstance().GetCurrentQuest().RewadType;
            CompleteQuestRewardAmount = UserInfoManager.GetInstance().GetCurrentQuest().RewardAmount;

            PlaySnd((int)ConstDef.eSoundType.eSoundType_Btn, (int)eSoundClipIndex.eSoundClipIndex_QuestComplete);
            Effect_QuestComplete.GetComponent<ParticleSystem>().Play();

            if (AdsManager.GetInstance().IsReadyRewardVideoAds() == false)
            {
                QuestClear.transform.position = new Vector3(0, QuestClear.transform.position.y, QuestClear.transform.position.z);
                QuestAdsView.SetActive(false);
            }
        }
        else
        {
            QuestProgressComplete.gameObject.SetActive(false);
        }

		Score.text = CurrentScore.ToString();
		Score.text += " <size=25>pts</size>";

		// The stored high score is replaced only when strictly beaten. The label then reads the
		// stored value, so it shows the new score when one is set.
		if (CurrentScore > UserInfoManager.GetInstance().GetUserInfo().HighScore)
		{
			UserInfoManager.GetInstance().SetHighScore(CurrentScore);
		}

		High.text = UserInfoManager.GetInstance().GetUserInfo().HighScore.ToString();
		High.text += " <size=25>pts</size>";

		// This only sets the label text, showing the stage's RewardGold on success and "0"
		// otherwise.
		string CoinScore = "0";

        if (IsSuccess)
        {
            CoinScore = CurrentStage.RewardGold.ToString();
        }

        Coin.text = CoinScore;
        IsSetResultInfo = true;

        // Nothing was played on the Battle source when effect sound is off, so it is stopped only
        // when sound is on.
        if (UserInfoManager.GetInstance().GetUserInfo().IsEffectSoundOn)
        {
            EffectAudio[(int)ConstDef.eSoundType.eSoundType_Battle].Stop();
        }
    }

    /// <summary>
    /// This snaps everything to its final state. The gauge jumps to LimitPercent, results are
    /// written if not yet done, and both labels show at full size. Star sounds not yet played are
    /// skipped.
    /// </summary>
    private void InitDataForSkip()
    {
        IsSkip = true;

        if (IsSuccess)
        {
            StarGaugeBar.fillAmount = LimitPercent;
        }

        dTime = 0.0f;

        IsStarGaugeAction = false;
        IsFirstStepAction = false;
        SetResultInfo();

        High.color = new Color(High.color.r, High.color.g, High.color.b, 1.0f);
        High.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        Coin.color = new Color(Coin.color.r, Coin.color.g, Coin.color.b, 1.0f);
		Coin.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    /// <summary>
    /// This returns to the menu scene, switching a stored infinite play type back to normal. The
    /// skippable ad is shown last, only if ready.
    /// </summary>
    public void OnMissionList()
    {
        PlaySnd((int)ConstDef.eSoundType.eSoundType_Btn, (int)eSoundClipIndex.eSoundClipIndex_Btn);

        if (UserInfoManager.GetInstance().GetPlayStageType() == (int)ConstDef.eGameMode.eGameMode_Infinite)
        {
            UserInfoManager.GetInstance().SetPlayStageType((int)ConstDef.eGameMode.eGameMode_Normal);
        }

        //광고 내리고
        AdsManager.GetInstance().CloseExtraResultBannerAds();

        // This is committed before unloading, because it looks up _Director in the menu scene.
        QuestComplete();

        //씬 닫고
        SceneManager.UnloadSceneAsync(gameObject.scene);

        //이른 메뉴씬 활성화
        GameObject _Director = GameObject.Find("_Director");
        MainMenu _MainMenu = _Director.GetComponent<MainMenu>();
        _MainMenu.SetActiveScene();

        if (AdsManager.GetInstance().IsReadySkippableAds())
        {
            AdsManager.GetInstance().ShowSkippableAds(null);
        }
    }

    /// <summary>
    /// This reloads the game scene additively. The stored stage data is left unchanged, so the same
    /// stage starts again.
    /// </summary>
    public void OnRePlay()
    {
        PlaySnd((int)ConstDef.eSoundType.eSoundType_Btn, (int)eSoundClipIndex.eSoundClipIndex_Btn);

        //광고 내리고
        AdsManager.GetInstance().CloseExtraResultBannerAds();

        QuestComplete();

        //씬 닫고
        SceneManager.UnloadSceneAsync(gameObject.scene);

        //게임씬 다시 연다.
        SceneManager.LoadScene("GameMain", LoadSceneMode.Additive);
    }

    /// <summary>
    /// If the index is below the stage count for the current mode, the next index is stored and the
    /// game scene loads. For example, with a count of 30, index 29 loads 30, while index 30 returns
    /// to the menu.
    /// </summary>
    public void OnNextMission()
    {
        PlaySnd((int)ConstDef.eSoundType.eSoundType_Btn, (int)eSoundClipIndex.eSoundClipIndex_Btn);

        //광고 내리고
        AdsManager.GetInstance().CloseExtraResultBannerAds();

        QuestComplete();

        //씬 닫고
        SceneManager.UnloadSceneAsync(gameObject.scene);

        //다음 스테이지 씬 연다
        if (CurrentStage.Index < StageFileLoader.GetInstance().GetStageCount(UserInfoManager.GetInstance().GetPlayStageType()))
        {
            UserInfoManager.GetInstance().SetPlayStageData(CurrentStage.Index + 1, UserInfoManager.GetInstance().GetPlayStageType());
            SceneManager.LoadScene("GameMain", LoadSceneMode.Additive);
        }
        else
        {
            //이른 메뉴씬 활성화
            GameObject _Director = GameObject.Find("_Director");
            MainMenu _MainMenu = _Director.GetComponent<MainMenu>();
            _MainMenu.SetActiveScene();
        }
    }

    /// <summary>
    /// This starts the result sequence. Success enables the star gauge, while failure skips it and
    /// writes the results at once.
    /// </summary>
    public void OnActionStateExit()
    {
        if (IsSuccess)
        {
            IsStarGaugeAction = true;
        }
        else
        {
            IsFirstStepAction = false;
            SetResultInfo();
        }
    }

    /// <summary>
    /// The first index picks the AudioSource slot and the second the clip. Nothing plays when
    /// effect sound is off.
    /// </summary>
    private void PlaySnd(int p_AudioIndex, int p_ClipIndex)
    {
        if (UserInfoManager.GetInstance().GetUserInfo().IsEffectSoundOn)
        {
            EffectAudio[p_AudioIndex].PlayOneShot(SoundClip[p_ClipIndex]);
        }
    }

    /// <summary>
    /// The panel stays hidden for a None reward. Only types below Gold load an item icon; other
    /// types keep the icon already on the Image. The count is always written.
    /// </summary>
    private void InitFirstRewardInfo()
    {
        if (CurrentStage.FirstRewardItemType == (int)ConstDef.eItemType.eItemType_None)
            return;

        RewardInfo.SetActive(true);

        if (CurrentStage.FirstRewardItemType < (int)ConstDef.eItemType.eItemType_Gold)
        {
            string ItemImgPath = string.Format(ITEM_ICON_PATH, CurrentStage.FirstRewardItemType);
            RewardItemIcon.sprite = Resources.Load(ItemImgPath, typeof(Sprite)) as Sprite;
        }

        RewardItemCount.text = "x " + CurrentStage.FirstRewardItemCount.ToString();
    }

    /// <summary>
    /// The shown progress is capped at the condition. For example, a condition of 50 with progress
    /// 62 shows 50.
    /// </summary>
    private void InitQuestInfo()
    {
        BeforeQuestAchieve = UserInfoManager.GetInstance().GetQuestBeforeAchieve();

        CurrentQuestCondition = UserInfoManager.GetInstance().GetCurrentQuest().Condition;
        if (UserInfoManager.GetInstance().GetCurrentQuest().AchievementProgress <
            UserInfoManager.GetInstance().GetCurrentQuest().Condition)
        {
            CurrentQuestAchieve = UserInfoManager.GetInstance().GetCurrentQuest().AchievementProgress;
        }
        else
        {
            CurrentQuestAchieve = CurrentQuestCondition;
        }

        // Quest names are consecutive strings from Quest_Name_Start_Index, so Type 1 maps to its first.
        QuestName.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Quest_Name_Start_Index + UserInfoManager.GetInstance().GetCurrentQuest().Type - 1);

        // Gold uses its fixed icon path. Every other reward type is formatted into the item icon
        // path.
        string RewardIcon = string.Empty;
        switch (UserInfoManager.GetInstance().GetCurrentQuest().RewadType)
        {
            case (int)ConstDef.eItemType.eItemType_Gold:
                RewardIcon = GOLD_ICON_PATH;
                break;

            default:
                RewardIcon = string.Format(ITEM_ICON_PATH, UserInfoManager.GetInstance().GetCurrentQuest().RewadType);
                break;
        }

        QuestRewardIcon.sprite = Resources.Load(RewardIcon, typeof(Sprite)) as Sprite;

        QuestRewardAmount.text = "x " + UserInfoManager.GetInstance().GetCurrentQuest().RewardAmount;

        // The gauge starts at the progress from before this play; FirstStepAction then animates it
        // upward.
        QuestProgressGauge.fillAmount = (float)UserInfoManager.GetInstance().GetQuestBeforeAchieve()
            / (float)UserInfoManager.GetInstance().GetCurrentQuest().Condition;

        QuestClear.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Language_Quest_Clear);
    }

    /// <summary>
    /// Nothing happens unless a reward video is ready. When the ad finishes, RefreshUiAfterAdsView
    /// runs.
    /// </summary>
    public void OnViewAds()
    {
        if (AdsManager.GetInstance().IsReadyRewardVideoAds())
        {
            AdsManager.GetInstance().ShowRewardAds(RefreshUiAfterAdsView);
        }
    }

    /// <summary>
    /// This adds CompleteQuestRewardAmount once more to the matching item count or coin total, then
    /// saves. A type outside the four cases adds nothing but still saves. The ad button is hidden,
    /// so the label's "x 2" cannot be added twice through it.
    /// </summary>
    private void RefreshUiAfterAdsView()
    {
        QuestRewardAmount.text += "<color=red> x 2</color>";

        QuestClear.transform.position = new Vector3(0, QuestClear.transform.position.y, QuestClear.transform.position.z);
        QuestAdsView.SetActive(false);

        int AddReward = 0;
        switch (CompleteQuestRewardType)
        {
            case (int)ConstDef.eItemType.eItemType_Time:
                AddReward = UserInfoManager.GetInstance().GetUserInfo().NumofItem[(int)ConstDef.eItemType.eItemType_Time] + CompleteQuestRewardAmount;
                UserInfoManager.GetInstance().SetNumofItem((int)ConstDef.eItemType.eItemType_Time, AddReward);
                break;

            case (int)ConstDef.eItemType.eItemType_BlockPop:
                AddReward = UserInfoManager.GetInstance().GetUserInfo().NumofItem[(int)ConstDef.eItemType.eItemType_BlockPop] + CompleteQuestRewardAmount;
                UserInfoManager.GetInstance().SetNumofItem((int)ConstDef.eItemType.eItemType_BlockPop, AddReward);
                break;

            case (int)ConstDef.eItemType.eItemType_Puzzle:
                AddReward = UserInfoManager.GetInstance().GetUserInfo().NumofItem[(int)ConstDef.eItemType.eItemType_Puzzle] + CompleteQuestRewardAmount;
                UserInfoManager.GetInstance().SetNumofItem((int)ConstDef.eItemType.eItemType_Puzzle, AddReward);
                break;

            case (int)ConstDef.eItemType.eItemType_Gold:
                AddReward = UserInfoManager.GetInstance().GetUserInfo().NumofCoin + CompleteQuestRewardAmount;
                UserInfoManager.GetInstance().SetNumofCoin(AddReward);
                break;
        }

        UserInfoManager.GetInstance().Save();
    }

    /// <summary>
    /// If the player leaves before SetResultInfo runs, IsQuestComplete is still false and nothing
    /// is committed. Otherwise the quest is completed and the menu generates a new one.
    /// </summary>
    private void QuestComplete()
    {
        if (IsQuestComplete == false)
            return;

        UserInfoManager.GetInstance().QuestComplete();

        GameObject.Find("_Director").GetComponent<MainMenu>().GenerateQuest();
    }

    /// <summary>
    /// The banner is not reopened here. While the panel is active, the Escape handling in Update is
    /// skipped.
    /// </summary>
    public void OnQuestInfo()
    {
        AdsManager.GetInstance().CloseExtraResultBannerAds();

        QuestPanel.SetActive(true);
        QuestPanel.GetComponent<Quest>().RefreshQuestState();
    }
}
