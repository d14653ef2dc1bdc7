// The scenes the game's code names, built as their scene files would hold them: the objects, their
// components and the inspector values a designer set. Art that is missing is left empty.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        PlayerLoop.RegisterScene("MainMenu", MainMenuScene);
        PlayerLoop.RegisterScene("GameMain", GameMainScene);
        PlayerLoop.RegisterScene("Result", ResultScene);
    }

    /// <summary>
    /// Creates a named object under parent, or at the root for null, keeping its local transform;
    /// an object made inactive here also hides every child added to it later.
    /// </summary>
    static GameObject Node(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Same, but adds a T and returns that component, so a field can be filled in one line.
    /// </summary>
    static T Node<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// A clip with only a name and no sample data.
    /// </summary>
    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    public static void MainMenuScene()
    {
        // The managers come first, so their Starts run before the menu's.
        new GameObject("UserInfoManager").AddComponent<UserInfoManager>();
        new GameObject("StringFileLoader").AddComponent<StringFileLoader>();
        new GameObject("AdsManager").AddComponent<AdsManager>();
        new GameObject("PushEventManager").AddComponent<PushEventManager>();
        new GameObject("Purchaser").AddComponent<Purchaser>();
        new GameObject("SocialClient").AddComponent<SocialClient>();
        // The director must be named _Director: Main.Start and SocialClient look it up by that
        // name.
        var director = new GameObject("_Director").AddComponent<MainMenu>();

        // Prefabs are assets: kept under an inactive holder, they never run themselves.
        Transform prefabs = Node("Prefabs", null, false).transform;
        // The shop's row template, handed to Shop as purchaseItemPrefab below; its state image,
        // product and price texts and button are its children, and the button's label is a child
        // of the button.
        GameObject purchaseItem = Node("PurchaseItem", prefabs);
        PurchaseItem row = purchaseItem.AddComponent<PurchaseItem>();
        row.m_State = Node<Image>("State", purchaseItem.transform);
        row.m_Product = Node<Text>("Product", purchaseItem.transform);
        row.m_Price = Node<Text>("Price", purchaseItem.transform);
        GameObject rowButton = Node("Button", purchaseItem.transform);
        rowButton.AddComponent<Button>();
        row.m_ButtonText = Node<Text>("Text", rowButton.transform);

        // Stored on the director as obj_Canvas, the object Main.Start turns off.
        Transform canvas = Node("MainCanvas", null).transform;
        director.obj_Canvas = canvas.gameObject;
        director.SoundClip = Clip("button");

        Transform top = Node("Top", canvas).transform;
        director.m_MoneyText = Node<Text>("Coin", top).gameObject;
        director.m_ShopBonusImg = Node<Image>("ShopBonus", top).gameObject;
        Node<Button>("ShopButton", top);
        Node<Button>("OptionButton", top);
        director.m_AchievementButton = Node<Button>("AchievementButton", top).gameObject;
        director.m_ReaderBoardButton = Node<Button>("LeaderboardButton", top).gameObject;
        // Both buttons start disabled, so a typed click on them is refused as not interactable
        // until SocialClient sets them from IsLogin through AchievementEnabled and
        // ReaderboardEnabled after a login or logout.
        director.m_AchievementButton.GetComponent<Button>().interactable = false;
        director.m_ReaderBoardButton.GetComponent<Button>().interactable = false;
        Transform questButton = Node<Button>("QuestButton", top).transform;
        // The new-quest marker sits inside the quest button, so its path is
        // MainCanvas/Top/QuestButton/NewQuest.
        director.m_NewQuestNotiImg = Node<Image>("NewQuest", questButton).gameObject;

        Transform story = Node<Button>("Story", canvas).transform;
        director.m_StoryTitle = Node<Text>("Title", story);
        director.m_StoryDescription = Node<Text>("Description", story);

        GameObject stageList = Node("StageList", canvas);
        stageList.AddComponent<ScrollCotentsPoolMgr>();
        director.m_StageScroll = stageList.AddComponent<LoopScrollRect>();
        // The mission button template is created inactive under StageList, beside Content, and the
        // scroll rect is given its name MissionBtn as prefabName and a totalCount of 30.
        director.missionButton = MissionButtonPrefab(stageList.transform);
        director.m_MissionContainer = Node("Content", stageList.transform);
        director.m_StageScroll.content = director.m_MissionContainer.transform;
        director.m_StageScroll.prefabName = director.missionButton.name;
        director.m_StageScroll.totalCount = 30;

        Transform infinite = Node("InfiniteStage", canvas).transform;
        Node<Button>("Classic", infinite);
        Node<Button>("Edo", infinite);
        Node<Button>("Guide", infinite);

        // Panels created inactive stay closed until something activates them; a typed click such
        // as MainCanvas/ShopPanel GameObject.SetActive true opens this one.
        Shop shop = Node<Shop>("ShopPanel", canvas, false);
        shop.m_RemainMoney = Node<Text>("Balance", shop.transform);
        shop.purchaseItemPrefab = purchaseItem;
        director.ShopPanel = shop.gameObject;

        // The director gets the outer inactive panel, not the Option component inside it.
        director.OptionPanel = OptionPanel(canvas);

        director.QuitPanel = Node("QuitPanel", canvas, false);
        // QuitGame is active itself but inside the inactive QuitPanel, so it only runs once the
        // panel is activated.
        QuitGame quit = Node<QuitGame>("QuitGame", director.QuitPanel.transform);
        quit.Caption = Node<Text>("Caption", quit.transform);
        quit.SoundClip = Clip("button");
        Node<Button>("Confirm", quit.transform);
        Node<Button>("Cancel", quit.transform);

        // These three panels are bare objects with no children or components.
        director.DailyBonusPanel = Node("DailyBonusPanel", canvas, false);
        director.TermsConfrimPanel = Node("TermsPanel", canvas, false);
        director.InfiniteStageGuidePanel = Node("InfiniteStageGuidePanel", canvas, false);

        // The guide starts closed; its Page and PageNumber texts are the ones
        // GuideController.ShowPage writes to.
        GuideController guide = Node<GuideController>("GuidePanel", canvas, false);
        guide.m_PageText = Node<Text>("Page", guide.transform);
        guide.m_PageNumber = Node<Text>("PageNumber", guide.transform);
        director.GuidePanel = guide.gameObject;

        director.QuestPanel = QuestPanel(canvas);

        // The loading screen starts hidden, with the director's progress bar inside it.
        Transform loading = Node("Loading", canvas, false).transform;
        director.m_ProgressBar = Node<Image>("ProgressBar", loading);
    }

    static GameObject MissionButtonPrefab(Transform parent)
    {
        // Made inactive, so the template itself never shows or runs.
        GameObject go = Node("MissionBtn", parent, false);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        go.AddComponent<Animator>();
        MissionBtn cell = go.AddComponent<MissionBtn>();
        cell.m_TypeIcon = Node<Image>("TypeIcon", go.transform);
        cell.m_FirstReward = Node<Image>("FirstReward", go.transform);
        // One Image per slot of m_Star, whose length MissionBtn sets; they are named Star1, Star2
        // and so on.
        for (int i = 0; i < cell.m_Star.Length; i++)
        {
            cell.m_Star[i] = Node<Image>("Star" + (i + 1), go.transform);
        }
        // m_TextNumber and m_Blind hold GameObjects, not components.
        cell.m_TextNumber = Node<Text>("Number", go.transform).gameObject;
        cell.m_Blind = Node("Blind", go.transform);
        return go;
    }

    static GameObject OptionPanel(Transform parent)
    {
        // Option is the panel's first child, which GameMainScene relies on when it reaches it
        // through GetChild(0).
        GameObject panel = Node("OptionPanel", parent, false);
        Option option = Node<Option>("Option", panel.transform);
        Transform t = option.transform;
        option.CaptionText = Node<Text>("Caption", t);
        option.BGMSoundToggle = Node<Toggle>("BGM", t);
        option.EffectSoundToggle = Node<Toggle>("Effect", t);
        option.PushToggle = Node<Toggle>("Push", t);
        option.LoginBtn = Node<Button>("Login", t);
        // Each button's label is a child named Text, so paths end in Login/Text, Logout/Text and
        // Exit/Text.
        option.LoginText = Node<Text>("Text", option.LoginBtn.transform);
        option.LogoutBtn = Node<Button>("Logout", t);
        option.LogoutText = Node<Text>("Text", option.LogoutBtn.transform);
        option.ExitBtn = Node<Button>("Exit", t).gameObject;
        option.ExitText = Node<Text>("Text", option.ExitBtn.transform);
        option.csMail = Node<Text>("CSMail", t);
        option.SoundClip = Clip("button");
        // The language selector starts closed inside the panel.
        option.LanguageSelectPanel = Node("LanguagePanel", panel.transform, false);
        return panel;
    }

    static GameObject QuestPanel(Transform parent)
    {
        // The Quest component is on the inactive panel itself; the same builder serves the main
        // menu and the result screen.
        Quest quest = Node<Quest>("QuestPanel", parent, false);
        Transform t = quest.transform;
        quest.Img_QuestIcon = Node<Image>("QuestIcon", t);
        quest.Txt_QuestName = Node<Text>("QuestName", t);
        quest.Img_RewardItemIcon = Node<Image>("RewardIcon", t);
        quest.Txt_RewardAmount = Node<Text>("RewardAmount", t);
        quest.Txt_QuestDesc = Node<Text>("QuestDesc", t);
        quest.Img_QuestAchieveGauge = Node<Image>("Gauge", t);
        quest.Txt_QuestAchievePercent = Node<Text>("Percent", t);
        return quest.gameObject;
    }

    public static void GameMainScene()
    {
        // The root object is named SceneMain, and the HUD texts are its direct children.
        Main main = new GameObject("SceneMain").AddComponent<Main>();
        main.m_CoinText = Node<Text>("Coin", main.transform);
        // Starting at 1 creates Item1 up to the last slot of m_ItemCountText, the range
        // Main.UpdateItemCount writes from.
        for (int i = 1; i < main.m_ItemCountText.Length; i++)
        {
            main.m_ItemCountText[i] = Node<Text>("Item" + i, main.transform);
        }

        // The pause menu and the ad item pop-up start closed: the board game opens them.
        GameObject options = OptionPanel(main.transform);
        // GetChild(0) reaches the Option node because OptionPanel adds it before LanguagePanel.
        options.transform.GetChild(0).GetComponent<Option>().IsIngame = true;

        // Its icon, title, explanation and count texts are children of the inactive pop-up.
        ReceiveAdItem adItem = Node<ReceiveAdItem>("ReceiveAdItem", main.transform, false);
        adItem.ItemIcon = Node<Image>("Icon", adItem.transform);
        adItem.receiveAdItemTitle = Node<Text>("Title", adItem.transform);
        adItem.receiveAdItemExplain = Node<Text>("Explain", adItem.transform);
        adItem.ItemCountText = Node<Text>("Count", adItem.transform);
    }

    public static void ResultScene()
    {
        // The result manager and its Animator share one root named Canvas.
        GameObject canvas = new GameObject("Canvas");
        ResultSceneUIMgr result = canvas.AddComponent<ResultSceneUIMgr>();
        Animator animator = canvas.AddComponent<Animator>();
        // ResultActionCallback is added to the Animator's behaviours list by hand.
        animator.behaviours.Add(new ResultActionCallback());
        Transform t = canvas.transform;

        // SoundClip slots 0 to 5 get these clips in this order, so the array must hold at least
        // six and any code that plays a slot relies on this order.
        string[] clips = { "button", "win", "lose", "rolling", "star", "quest" };
        for (int i = 0; i < clips.Length; i++)
        {
            result.SoundClip[i] = Clip(clips[i]);
        }
        result.Score = Node<Text>("Score", t);
        result.High = Node<Text>("High", t);
        result.Coin = Node<Text>("Coin", t);
        result.StarGaugeBar = Node<Image>("StarGauge", t);
        // The star gauge starts empty, so show prints it as [no sprite fill 0].
        result.StarGaugeBar.fillAmount = 0;

        result.RewardInfo = Node("RewardInfo", t, false);
        result.RewardItemIcon = Node<Image>("Icon", result.RewardInfo.transform);
        result.RewardItemCount = Node<Text>("Count", result.RewardInfo.transform);

        // Normal and infinite stages each get their own button set, both hidden at first;
        // MissionList and Replay appear under both, so a path needs the parent, as
        // Canvas/NormalStageBtn/Replay.
        result.NormalStageBtn = Node("NormalStageBtn", t, false);
        Node<Button>("MissionList", result.NormalStageBtn.transform);
        Node<Button>("Replay", result.NormalStageBtn.transform);
        Node<Button>("NextMission", result.NormalStageBtn.transform);
        result.InfiniteStageBtn = Node("InfiniteStageBtn", t, false);
        Node<Button>("MissionList", result.InfiniteStageBtn.transform);
        Node<Button>("Replay", result.InfiniteStageBtn.transform);

        Transform quest = Node("Quest", t).transform;
        result.QuestName = Node<Text>("Name", quest);
        result.QuestRewardIcon = Node<Image>("RewardIcon", quest);
        result.QuestRewardAmount = Node<Text>("RewardAmount", quest);
        result.QuestProgressGauge = Node<Image>("Gauge", quest);
        result.QuestProgressPercent = Node<Text>("Percent", quest);
        // The completion mark starts hidden while the rest of the quest block is visible.
        result.QuestProgressComplete = Node<Image>("Complete", quest, false);
        result.QuestClear = Node<Text>("Clear", quest);
        result.QuestAdsView = Node<Button>("AdsView", quest).gameObject;
        result.Effect_QuestComplete = Node<ParticleSystem>("Effect", quest).gameObject;
        Node<Button>("Info", quest);

        // The same quest panel builder as the main menu, hidden under the result canvas.
        result.QuestPanel = QuestPanel(t);

        // The review panel starts closed, with its Contents text as the only child.
        Review review = Node<Review>("ReviewPanel", t, false);
        review.Contents = Node<Text>("Contents", review.transform);
        result.ReviewPanel = review.gameObject;
    }
}
