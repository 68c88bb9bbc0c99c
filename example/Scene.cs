// The host's part: builds the objects that the game's Unity scene would hold, with their components and tags,
// sets the public fields as the scene would, and wires each button to the handler its name says.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the whole hierarchy on each call to Build and keeps the two objects it hands out: the
/// canvas that Player searches and the splash controller whose animation events Player plays.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Root of all screens. Player.Find searches below it, Show lists its active direct children as
    /// the panels, and ThemeManagerScript gets it through its canvas field.
    /// </summary>
    public static GameObject Canvas { get; private set; }
    /// <summary>
    /// Set at the end of Build, so it is null until Build has run; Player's constructor calls its
    /// startSound, beforeEnd and animationDone in that order.
    /// </summary>
    public static SplashScreenController Splash { get; private set; }

    /// <summary>
    /// Makes a named, tagged object and puts it under parent when one is given; a null parent
    /// leaves it at the root, as with Managers, Canvas, Prefabs and ShareCanvas. The components are
    /// added in the order listed.
    /// </summary>
    static GameObject Node(GameObject parent, string name, string tag = "Untagged", params Type[] components)
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent.transform);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Sets the local position and size of an object and returns the same object, so calls nest as
    /// At(Node(...), x, y). The cast needs the transform to be a RectTransform and throws
    /// otherwise; width and height default to 100.
    /// </summary>
    static GameObject At(GameObject go, float x, float y, float width = 100, float height = 100)
    {
        go.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go;
    }

    static T Get<T>(GameObject go) where T : Component => go.GetComponent<T>();
    /// <summary>
    /// Gives the RectTransform that several gm and sounds fields are set to.
    /// </summary>
    static RectTransform Rect(GameObject go) => (RectTransform)go.transform;

    /// <summary>
    /// Returns the Text rather than its object, so callers reach the object through .gameObject or
    /// .transform.
    /// </summary>
    static Text Label(GameObject parent, string name, string text, string tag = "Untagged")
    {
        Text t = Get<Text>(Node(parent, name, tag, typeof(Text)));
        t.text = text;
        return t;
    }

    // A button: an Image, a Button calling the handler, and a label as its first child.
    static GameObject Button(GameObject parent, string name, UnityAction onClick, string text, string tag = "Untagged")
    {
        // Player.Reachable checks this Image's raycastTarget, and Player.Tap invokes onClick only
        // while the Button is interactable.
        GameObject b = Node(parent, name, tag, typeof(Image), typeof(Button));
        // A null handler leaves the button without listeners; ShareAppButton is built that way and
        // gets its listener later, once the share card exists.
        if (onClick != null) Get<Button>(b).onClick.AddListener(onClick);
        // The label is made right after the button, so it is child 0; the hint button relies on
        // that when it renames GetChild(0).
        Label(b, name + "Label", text, "Text");
        return b;
    }

    /// <summary>
    /// A full-screen 1080 by 1920 panel tagged Background; its CanvasGroup is what Player.Reachable
    /// and Player.Seen check for blocksRaycasts and alpha. The active flag is applied at creation,
    /// before any child is added.
    /// </summary>
    static GameObject Panel(GameObject parent, string name, bool active)
    {
        GameObject p = At(Node(parent, name, "Background", typeof(CanvasGroup), typeof(Image)), 0, 0, 1080, 1920);
        p.SetActive(active);
        return p;
    }

    /// <summary>
    /// Panels are added to Canvas in the order Show lists them, with the splash last. Each manager
    /// field is set only after the object it points at has been made.
    /// </summary>
    public static void Build()
    {
        Engine.Reset();
        // Managers sits outside Canvas, so Player.Find and Show never reach the manager objects.
        GameObject managers = Node(null, "Managers");
        GameManagerScript gm = Get<GameManagerScript>(Node(managers, "GameManager", "Untagged", typeof(GameManagerScript)));
        ThemeManagerScript themes = Get<ThemeManagerScript>(Node(managers, "ThemeManager", "Untagged", typeof(ThemeManagerScript)));
        GameObject sound = Node(managers, "SoundManager", "Untagged", typeof(SoundManagerScript));
        GameObject questions = Node(managers, "QuestionManager", "Untagged", typeof(QuestionManager), typeof(QuestionGenerator));
        // Each of these managers gets its own node named after its type, for example ScoreManager;
        // Build sets no fields on them.
        foreach (Type t in new[] { typeof(ScoreManager), typeof(HintManagerScript), typeof(TimerManagerScript), typeof(AchievementManagerScript),
            typeof(AdManagerScript), typeof(GameCenterManagerScript), typeof(TweenAnimations), typeof(TweenTransitions),
            typeof(HowToPlayManager), typeof(InAppPurchaseManagerScript) })
            Node(managers, t.Name, "Untagged", t);
        // The three managers kept in locals are the ones Build later points at screen objects.
        ThemeScreenManagerScript themeScreen = Get<ThemeScreenManagerScript>(Node(managers, "ThemeScreenManager", "Untagged", typeof(ThemeScreenManagerScript)));
        ThemePopUpController popUp = Get<ThemePopUpController>(Node(managers, "ThemePopUp", "Untagged", typeof(ThemePopUpController)));
        TitleAnimationManagerScript titleAnimation = Get<TitleAnimationManagerScript>(Node(managers, "TitleAnimationManager", "Untagged", typeof(TitleAnimationManagerScript)));

        SoundManagerScript sounds = Get<SoundManagerScript>(sound);
        // Each sound is a child of SoundManager with its own AudioSource, named after the sound.
        AudioSource Audio(string name) => Get<AudioSource>(Node(sound, name, "Untagged", typeof(AudioSource)));
        sounds.tapSound = Audio("Tap");
        sounds.dragSound = Audio("Drag");
        sounds.dingSound = Audio("Ding");
        sounds.wrongSound = Audio("Wrong");
        sounds.timerSound = Audio("Timer");
        sounds.crackedSound = Audio("Cracked");
        sounds.achievSound = Audio("Achievement");
        // Background gets a source, but no field of sounds is set to it here.
        Audio("Background");

        // The canvas is 1080 by 1920 at the origin, the same as each full-screen panel below;
        // Swipe's touches start at 540, 960, its middle.
        Canvas = At(Node(null, "Canvas"), 0, 0, 1080, 1920);
        themes.canvas = Canvas;
        gm.countString = "Count";

        // Prefabs: kept under an inactive root, as assets are outside the scene.
        GameObject prefabs = Node(null, "Prefabs");
        // The Prefabs root is inactive, which keeps the templates hidden while each template's own
        // active flag stays on, so copies moved under the canvas are active.
        prefabs.SetActive(false);
        // Number template: a 90 by 130 tile tagged ButtonNumber with an Image and a Drag
        // component, and an empty Digit label as its only child.
        gm.numberPrefab = At(Node(prefabs, "Number", "ButtonNumber", typeof(Image), typeof(Drag)), 0, 0, 90, 130);
        // Marks number tiles; operator tiles leave isNumber at its default.
        Get<Drag>(gm.numberPrefab).isNumber = true;
        Label(gm.numberPrefab, "Digit", "", "Text");
        gm.operatorPrefab = At(Node(prefabs, "Operator", "ButtonOprator", typeof(Image), typeof(Drag)), 0, 0, 90, 130);
        // Icon is the operator tile's second Image, the one the operators loop reaches as
        // GetComponentsInChildren<Image>()[1].
        At(Node(gm.operatorPrefab, "Icon", "Text", typeof(Image)), 0, 0, 64, 64);
        // Width 0 and height 130, the height of the number and operator tiles.
        gm.placeholderPrefab = At(Node(prefabs, "placeholder", "placeholder", typeof(LayoutElement), typeof(PlaceholderAnimaitonHandler)), 0, 0, 0, 130);
        gm.giveupButtonPrefab = Button(prefabs, "GiveUp", gm.giveUpButtonClicked, "Give up");
        // Hint tiles are 90 square, with a CanvasGroup and an empty HintSymbol label.
        gm.hintPrefab = At(Node(prefabs, "Hint", "ButtonNumber", typeof(Image), typeof(CanvasGroup)), 0, 0, 90, 90);
        Label(gm.hintPrefab, "HintSymbol", "", "Text");
        // Height 114, the size of the title letters.
        titleAnimation.placeholderPrefab = At(Node(prefabs, "TitlePlaceholder", "placeholder", typeof(LayoutElement), typeof(TitlePlaceholderAnimationHandler)), 0, 0, 0, 114);

        // Home
        GameObject home = gm.homePanel = Panel(Canvas, "HomePanel", true);
        GameObject today = Node(home, "Today");
        gm.todayCountAtHome = Rect(Label(today, "TodayCount", "--", "ExpactedAnswer").gameObject);
        Label(today, "TodayLabel", "Today", "TodayText");
        GameObject total = Node(home, "Total");
        gm.totalCountAtHome = Rect(Label(total, "TotalCount", "--", "ExpactedAnswer").gameObject);
        Label(total, "TotalLabel", "Total", "TodayText");
        GameObject bubbles = At(Node(home, "Bubbles"), 0, 300, 600, 200);
        for (int i = 1; i <= 4; i++)
        {
            // Tags alternate by index: odd bubbles get ButtonOprator and even ones ButtonNumber,
            // so Bubble1 and Bubble3 share one tag and Bubble2 and Bubble4 the other.
            GameObject bubble = Node(bubbles, "Bubble" + i, i % 2 == 0 ? "ButtonNumber" : "ButtonOprator", typeof(Image));
            Node(bubble, "Bubble" + i + "Shine", "Untagged", typeof(Image));
            Node(bubble, "Bubble" + i + "Ring", "Untagged", typeof(Image));
        }
        At(Button(home, "ClassicButton", gm.playButtonClicked, "Classic", "ButtonOprator"), 0, -100, 600, 150);
        At(Button(home, "TimerButton", gm.timerButtonClicked, "Timer", "ButtonNumber"), 0, -300, 600, 150);
        // The game-over panel also has a ButtonPanel. Player.Find resolves "NAME in ButtonPanel"
        // to the first active one in canvas order, so this one wins while HomePanel is active.
        GameObject homeButtons = At(Node(home, "ButtonPanel"), 0, -800, 1080, 200);
        Button(homeButtons, "ThemeButton", gm.themeButtonClicked, "Themes", "MoreButton");
        Button(homeButtons, "SettingsButton", gm.settingsButtonClicked, "Settings", "MoreButton");
        Button(homeButtons, "LeaderboardButton", gm.leaderboardButtonClicked, "Leaderboard", "MoreButton");
        Button(homeButtons, "AchievementsButton", gm.achievementButtonClicked, "Achievements", "MoreButton");
        gm.title = At(Node(home, "Title"), 0, 600, 700, 114);
        // The letters live in TitleLetters, whose horizontal layout lines them up; titleAnimation
        // uses it as its drop zone.
        titleAnimation.dropZone = At(Node(gm.title, "TitleLetters", "Untagged", typeof(HorizontalLayoutGroup)), 0, 0, 700, 114).transform;
        // One 114 square tile per letter of NUMBER, named Letter_N, Letter_U and so on. Each has a
        // label such as Letter_NText holding the letter; the six letters are distinct, so the
        // names are unique.
        foreach (char letter in "NUMBER")
        {
            GameObject l = At(Node(titleAnimation.dropZone.gameObject, "Letter_" + letter, "ButtonNumber", typeof(Image), typeof(TitleButtonDragScript)), 0, 0, 114, 114);
            Label(l, "Letter_" + letter + "Text", letter.ToString(), "Text");
        }
        // A separate holder under the title, outside the letters' layout.
        titleAnimation.draggingButtonHolder = Node(gm.title, "TitleDraggingHolder").transform;

        // Game
        GameObject game = gm.gamePanel = Panel(Canvas, "GamePanel", true);
        // Target sits at y -350; HowToPlayManager moves it back to this spot when a tutorial
        // starts.
        gm.staticExpactedAnswer = Rect(At(Label(game, "Target", "", "ExpactedAnswer").gameObject, 0, -350, 300, 200));
        GameObject answerHolder = At(Node(game, "ResultHolder"), 0, 400, 400, 100);
        gm.equationAnswer = Rect(Label(answerHolder, "Result", "").gameObject);
        gm.numbersHolder = Rect(At(Node(game, "NumbersHolder"), 0, -300, 900, 150));
        // The Numbers row is the holder's first child, which HowToPlayManager relies on when it
        // reads numbersHolder.GetChild(0).GetChild(i).
        GameObject numbers = Row(gm.numbersHolder.gameObject, "Numbers", 900);
        for (int i = 1; i <= 4; i++)
        {
            // Four copies are named Number_1 to Number_4 in place of Instantiate's default names.
            GameObject n = Instantiate(gm.numberPrefab, numbers);
            n.name = "Number_" + i;
        }
        gm.opertorsHolder = Rect(At(Node(game, "OperatorsHolder"), 0, -550, 1080, 300));
        GameObject operators = Row(gm.opertorsHolder.gameObject, "Operators", 1080);
        string symbols = "()+-/*";
        for (int i = 0; i < symbols.Length; i++)
        {
            GameObject o = Instantiate(gm.operatorPrefab, operators);
            o.name = "Operator_" + symbols[i];
            // The sprite name is M for *, D for /, and the symbol itself otherwise, so Operator_+
            // gets sprite +. Index 1 skips the tile's own Image and reaches its Icon.
            o.GetComponentsInChildren<Image>()[1].sprite = Utilities.getSprite(symbols[i] == '*' ? "M" : symbols[i] == '/' ? "D" : symbols[i].ToString());
        }
        // Placed relative to OperatorsHolder, as a sibling after the Operators row.
        At(Node(gm.opertorsHolder.gameObject, "ClearButton", "ButtonOprator", typeof(Image), typeof(Clear)), 450, -150, 90, 90);
        // The drop zone is 130 high like the tiles and has its own CanvasGroup and layout.
        At(Node(game, "DropZone", "Untagged", typeof(DropZoneScript), typeof(CanvasGroup), typeof(HorizontalLayoutGroup)), 0, 200, 900, 130);
        gm.draggingButtonHolder = Node(game, "DraggingButtonHolder").transform;
        gm.hintButton = At(Button(game, "HintButton", gm.hintButtonClicked, "Hint", "HintButton"), 400, 800, 120, 120);
        // The Button helper's label is child 0; it is renamed Infinity, given the ∞ text and
        // hidden, so Player.Find skips it while it is inactive.
        gm.hintButton.transform.GetChild(0).name = "Infinity";
        // At this point the only Text under the button is that label, since HintCount is added
        // afterwards.
        gm.hintButton.GetComponentInChildren<Text>().text = "∞";
        gm.hintButton.transform.GetChild(0).gameObject.SetActive(false);
        // HintCount is a second label under the hint button and the one gm.hintText refers to.
        gm.hintText = Label(gm.hintButton, "HintCount", "", "HintText");
        // Hint, solution and skip share the spot 400, 800, and more and quit share -400, 800; the
        // Solution button runs the same handler as Give up.
        gm.solutionButton = At(Button(game, "SolutionButton", gm.giveUpButtonClicked, "Solution", "HintButton"), 400, 800, 120, 120);
        gm.moreButton = At(Button(game, "MoreButton", gm.moreButtonClicked, "More", "MoreButton"), -400, 800, 120, 120);
        // More and Quit get extra CanvasGroups that the other corner buttons lack.
        gm.moreButton.AddComponent<CanvasGroup>();
        gm.skipButton = At(Button(game, "SkipButton", gm.skipButtonClicked, "Skip", "MoreButton"), 400, 800, 120, 120);
        gm.quitButton = At(Button(game, "QuitButton", gm.quitButtonClicked, "Quit", "MoreButton"), -400, 800, 120, 120);
        gm.quitButton.AddComponent<CanvasGroup>();
        // The timer label is a direct child of TimerHolder; HowToPlayManager hides the whole
        // holder through timerText.transform.parent.
        GameObject timerHolder = At(Node(game, "TimerHolder"), 0, 650, 300, 120);
        gm.timerBumpBg = Node(timerHolder, "TimerBump", "HintTextBg", typeof(Image)).transform;
        gm.timerText = Label(timerHolder, "Timer", "", "TodayText");
        gm.hintBox = Rect(At(Node(game, "HintBox", "Untagged", typeof(AutoGridLayout)), 0, 550, 990, 90));
        // AutoGridLayout's column settings are non-public fields, so they are set by reflection:
        // column mode, with 11 columns.
        typeof(AutoGridLayout).GetField("m_IsColumn", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gm.hintBox.GetComponent<AutoGridLayout>(), true);
        typeof(AutoGridLayout).GetField("m_Column", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gm.hintBox.GetComponent<AutoGridLayout>(), 11);
        gm.Banner = At(Node(game, "Banner", "HintTextBg", typeof(Image)), 0, 800, 1080, 150).transform;
        Label(gm.Banner.gameObject, "BannerText", "", "HintText");
        Label(gm.Banner.gameObject, "BannerTheme", "", "HintText");
        gm.Banner.gameObject.SetActive(false);

        // More
        GameObject more = gm.morePanel = Panel(Canvas, "MorePanel", false);
        // The More panel itself gets a Button, so tapping MorePanel calls moreCloseWithOutBump,
        // while the buttons inside it keep their own handlers.
        more.AddComponent<Button>().onClick.AddListener(gm.moreCloseWithOutBump);
        GameObject moreTop = At(Node(more, "MoreTop", "ButtonNumber", typeof(Image)), 0, -500, 1080, 300);
        Button(moreTop, "AskYourFriendsButton", gm.askYourFriendsButtonClicked, "Ask your friends");
        // Uses the same handler as the GiveUp template and the Solution button.
        Button(moreTop, "GiveUpButton", gm.giveUpButtonClicked, "Give up");
        GameObject moreBottom = At(Node(more, "MoreBottom", "ButtonOprator", typeof(Image)), 0, -800, 1080, 300);
        Button(moreBottom, "MoreHomeButton", gm.moreHomeButtonClicked, "Home");
        Button(moreBottom, "MoreCloseButton", gm.moreCloseButtonClicked, "Close");

        // Buy hints
        GameObject buy = gm.buyHintPanel = Panel(Canvas, "BuyHintPanel", false);
        Button(buy, "Buy10Button", gm.buy10HintButtonClicked, "10 hints", "ButtonNumber");
        Button(buy, "Buy50Button", gm.buy50HintButtonClicked, "50 hints", "ButtonNumber");
        Button(buy, "BuyUnlimitedButton", gm.buyUnlimitedHintButtonClicked, "Unlimited hints", "ButtonNumber");
        Button(buy, "WatchVideoButton", gm.watchAdButtonClicked, "Watch a video for a hint", "ButtonOprator");
        Label(buy, "BuyHintText", "Out of hints", "TodayText");
        GameObject buyBottom = At(Node(buy, "BuyHintBottom"), 0, -800, 1080, 200);
        Button(buyBottom, "RestoreButton", gm.restorePurcheseButtonClicked, "Restore");
        Button(buyBottom, "BuyHintCloseButton", () => gm.closeButtonInHintBuy(), "Close");

        // Settings
        GameObject settings = gm.settingsPanel = Panel(Canvas, "SettingsPanel", false);
        // sounds keeps the RectTransforms of the sound and music buttons; their labels start as
        // Sound On and Music On.
        sounds.soundButton = Rect(Button(settings, "SoundButton", gm.soundButtonClicked, "Sound On", "ButtonOprator"));
        sounds.musicButton = Rect(Button(settings, "MusicButton", gm.musicButtonClicked, "Music On", "ButtonNumber"));
        Button(settings, "HowToPlayButton", gm.howToPlayButtonClicked, "How to play", "ButtonOprator");
        Button(settings, "RemoveAdsButton", gm.removeAdButtonClicked, "Remove ads", "ButtonNumber");
        // Left without a handler until the share card's ShareManagerScript exists; it is wired
        // near the end of Build.
        GameObject shareApp = Button(settings, "ShareAppButton", null, "Share", "ButtonOprator");
        GameObject settingsBottom = At(Node(settings, "SettingsBottom"), 0, -800, 1080, 200);
        Button(settingsBottom, "SettingsCloseButton", gm.settingsCloseButtonClicked, "Close", "MoreButton");

        // Game over
        GameObject over = gm.gameOverPanel = Panel(Canvas, "GameOverPanel", false);
        Label(over, "GameOverText", "Game Over", "ExpactedAnswer");
        // The score label is named Answer and is what gameOverScoreText points at.
        gm.gameOverScoreText = Rect(Label(over, "Answer", "", "ExpactedAnswer").gameObject);
        Label(over, "ScoreText", "Score", "TodayText");
        Label(over, "TimerText", "You solved them all!", "TodayText");
        // dummy groups the best, average and share items under one CanvasGroup.
        GameObject dummy = Node(over, "dummy", "Untagged", typeof(CanvasGroup));
        Label(dummy, "BestLabel", "Best", "TodayText");
        gm.bestScoreText = Rect(Label(dummy, "Best", "", "ExpactedAnswer").gameObject);
        Label(dummy, "AverageLabel", "Average", "TodayText");
        gm.averageScoreText = Rect(Label(dummy, "Average", "", "ExpactedAnswer").gameObject);
        Button(dummy, "GameOverShareButton", gm.gameOverShareButtonClicked, "Share", "MoreButton");
        Button(over, "Retry", gm.retry, "Retry", "ButtonNumber");
        GameObject overButtons = At(Node(over, "ButtonPanel"), 0, -800, 1080, 200);
        Button(overButtons, "GameOverHomeButton", gm.gameOverHomeClicked, "Home", "MoreButton");

        // Game finished
        GameObject finish = gm.gameFinishPanel = At(Node(Canvas, "GameFinishPanel", "Untagged", typeof(CanvasGroup)), 0, 0, 1080, 1920);
        finish.SetActive(false);
        GameObject finishTop = Node(finish, "FinishTop", "Untagged", typeof(Image));
        // gameOverText is the FinishText label on this finish panel, not a text on GameOverPanel.
        gm.gameOverText = Label(finishTop, "FinishText", "", "ExpactedAnswer");
        GameObject finishCard = Node(finish, "FinishCard", "Untagged", typeof(Image));
        GameObject counts = Node(finishCard, "FinishCounts", "Untagged", typeof(CanvasGroup));
        gm.finishPanelTodayCount = Rect(Label(counts, "FinishToday", "", "ExpactedAnswer").gameObject);
        Label(counts, "FinishTodayLabel", "Today", "TodayText");
        gm.finishPanelTotalCount = Rect(Label(counts, "FinishTotal", "", "ExpactedAnswer").gameObject);
        Label(counts, "FinishTotalLabel", "Total", "TodayText");
        Node(counts, "Divider", "TodayText", typeof(Image));
        Button(counts, "FinishShareButton", gm.gameFinisedShareButtonClicked, "Share", "MoreButton");
        GameObject finishBottom = At(Node(finish, "FinishBottom"), 0, -800, 1080, 200);
        Button(finishBottom, "NextButton", gm.nextButtonClicked, "Next", "ButtonNumber");
        Button(finishBottom, "FinishHomeButton", gm.gameFinishToHomeButtonClicked, "Home", "MoreButton");

        // Themes
        GameObject themePanel = gm.themePanel = At(Node(Canvas, "ThemePanel", "Untagged", typeof(CanvasGroup), typeof(SwipHandler)), 0, 0, 1080, 1920);
        themePanel.SetActive(false);
        GameObject content = Node(themePanel, "ThemeContent", "Background", typeof(Image));
        Text themeTitle = Label(content, "ThemeTitle", "", "ExpactedAnswer");
        // Title and description each get their own CanvasGroup; Player.Seen treats their text as
        // hidden while that group's alpha is 0.
        themeTitle.gameObject.AddComponent<CanvasGroup>();
        themeScreen.title = themeTitle.transform;
        themeScreen.badge = Get<Image>(Node(themeTitle.gameObject, "Badge", "Untagged", typeof(Image)));
        Text themeDesc = Label(content, "ThemeDescription", "", "TodayText");
        themeDesc.gameObject.AddComponent<CanvasGroup>();
        themeScreen.desc = themeDesc.transform;
        // Built without the Button helper, which makes only one label; this button has two,
        // ActionText and Applied.
        GameObject action = Node(content, "Action", "ButtonOprator", typeof(Image), typeof(Button));
        Get<Button>(action).onClick.AddListener(themeScreen.actionButtonClicked);
        Label(action, "ActionText", "Apply", "Text");
        Label(action, "Applied", "Applied", "Text");
        themeScreen.activeButton = action.transform;
        GameObject dots = Node(content, "DotBox", "Untagged", typeof(CanvasGroup));
        themeScreen.dotParent = dots.transform;
        // Seventeen dots, DotHolder0 to DotHolder16, each with a DotClick child named Dot0 to
        // Dot16 and a Check image that starts disabled.
        for (int i = 0; i < 17; i++)
        {
            GameObject dot = Node(dots, "DotHolder" + i, "Dot", typeof(Image));
            Node(dot, "Dot" + i, "Untagged", typeof(Image), typeof(DotClick));
            Get<Image>(Node(dot, "Check" + i, "Untagged", typeof(Image))).enabled = false;
        }
        themeScreen.todayCount = Label(content, "ThemeToday", "", "TodayText");
        themeScreen.totalCount = Label(content, "ThemeTotal", "", "TodayText");
        themeScreen.purchasedText = Label(content, "Purchased", "Purchased");
        Button(content, "InfoButton", themeScreen.infoButtonClicked, "i", "MoreButton");
        At(Button(content, "CloseButton", gm.themeCloseButtonClicked, "Close", "MoreButton"), 0, -800, 200, 120);

        // Theme pop-up
        GameObject popUpPanel = gm.themePopUpPanel = Panel(Canvas, "ThemePopUpPanel", false);
        // PopUpContent holds the PopUp card, with title, description, heading and Apply, and the
        // PopUpBottom row with the close button.
        GameObject popUpContent = Node(popUpPanel, "PopUpContent");
        GameObject popUpCard = Node(popUpContent, "PopUp", "Background", typeof(Image));
        popUp.title = Label(popUpCard, "PopUpTitle", "", "ExpactedAnswer").transform;
        popUp.desc = Label(popUpCard, "PopUpDescription", "", "TodayText").transform;
        Label(popUpCard, "PopUpHeading", "New theme unlocked!", "TodayText");
        Button(popUpCard, "PopUpApplyButton", popUp.applyButtonClicked, "Apply", "ButtonOprator");
        GameObject popUpBottom = Node(popUpContent, "PopUpBottom");
        Button(popUpBottom, "PopUpCloseButton", popUp.themePopUpCloseButtonClicked, "Close", "MoreButton");

        // Info
        GameObject info = gm.infoPanel = Panel(Canvas, "InfoPanel", false);
        GameObject infoContent = Node(info, "InfoContent");
        GameObject infoCard = Node(infoContent, "InfoCard", "Background", typeof(Image));
        // InfoName and InfoText are not assigned to any field here.
        Label(infoCard, "InfoName", "", "ExpactedAnswer");
        Label(infoCard, "InfoText", "", "TodayText");
        GameObject infoBottom = Node(infoContent, "InfoBottom");
        Button(infoBottom, "LearnMoreButton", themeScreen.learnMoreButtonClicked, "Learn more", "ButtonNumber");
        Button(infoBottom, "InfoCloseButton", themeScreen.infoCloseButtonClicked, "Close", "MoreButton");

        // Overlay between screens
        gm.overlayPanel = Node(Canvas, "OverlayPanel", "Untagged", typeof(Image));
        Label(gm.overlayPanel, "OverlayText", "");
        gm.overlayPanel.SetActive(false);

        // The card that is rendered for sharing
        GameObject card = At(Node(Node(null, "ShareCanvas"), "ShareCard", "Background", typeof(Image), typeof(ShareManagerScript)), 2000, 0, 1024, 512);
        ShareManagerScript share = Get<ShareManagerScript>(card);
        // Connects the settings Share button that was left without a handler earlier.
        Get<Button>(shareApp).onClick.AddListener(share.ShareAppShareSheet);
        share.countObject = Node(card, "ShareCounts").transform;
        share.leftCount = Label(share.countObject.gameObject, "ShareLeftCount", "", "ExpactedAnswer");
        share.leftText = Label(share.countObject.gameObject, "ShareLeftText", "", "TodayText");
        share.rightCount = Label(share.countObject.gameObject, "ShareRightCount", "", "ExpactedAnswer");
        share.rightText = Label(share.countObject.gameObject, "ShareRightText", "", "TodayText");
        share.questionDetailObject = Node(card, "ShareQuestion").transform;
        share.expactedAnswer = Label(share.questionDetailObject.gameObject, "ShareTarget", "", "ExpactedAnswer");
        share.numberHolder = Node(share.questionDetailObject.gameObject, "ShareNumbers").transform;
        // Four number slots, ShareNumber0 to ShareNumber3, each with an empty ShareDigit label.
        for (int i = 0; i < 4; i++) Label(Node(share.numberHolder.gameObject, "ShareNumber" + i, "ButtonNumber", typeof(Image)), "ShareDigit" + i, "", "Text");
        share.usingAll = Label(share.questionDetailObject.gameObject, "ShareUsingAll", "using all four numbers", "TodayText");
        share.TextureCamea = Node(card, "ShareCamera", "Untagged", typeof(Camera)).GetComponent<Camera>();
        // The share camera draws into its own RenderTexture.
        share.TextureCamea.targetTexture = new RenderTexture();

        // Splash, on top of everything at launch
        GameObject splash = Panel(Canvas, "Splash", true);
        // The tag Stop replaces the Background tag that Panel gave it.
        splash.tag = "Stop";
        // The controller sits on a child of the splash panel.
        Splash = Get<SplashScreenController>(Node(splash, "SplashAnimation", "Untagged", typeof(SplashScreenController)));
    }

    // A row of keyboard buttons, 45 apart, centred in its holder.
    static GameObject Row(GameObject holder, string name, float width)
    {
        GameObject row = At(Node(holder, name, "Untagged", typeof(HorizontalLayoutGroup)), 0, 0, width, 130);
        Get<HorizontalLayoutGroup>(row).spacing = 45;
        return row;
    }

    /// <summary>
    /// Copies the template and re-parents the copy under the given row; callers rename the copy.
    /// </summary>
    static GameObject Instantiate(GameObject prefab, GameObject parent)
    {
        GameObject copy = UnityEngine.Object.Instantiate(prefab);
        copy.transform.SetParent(parent.transform);
        return copy;
    }
}
