/*
 * Registers a build method for each of the three scene names and builds each scene's objects from
 * code. make creates a named GameObject with an optional parent, local position and tag. label,
 * button, menuButton, hintBar, rankRow and achievementStar stack components on it and wire clicks
 * as persistent listeners to script methods, some with one argument. Fields of the scripts (texts,
 * prefabs, canvases, fills) are assigned directly from the objects just made. Language flags use a
 * runtime lambda that shares the flag list and the menuLocalization of its scene.
 */
using System.Collections.Generic;
using RalneNex;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes as the engine would load them: only the objects that the scripts
/// look up, bind or that a player clicks, named, tagged and wired as the scripts expect. Missing
/// art is a blank placeholder.
/// </summary>
public static class gameScenes {
    public const string KMENU = "menu";
    public const string KSINGLE = "single";
    public const string KHIGHSCORE = "highscore";
    /// <summary>
    /// The soundManager gets one AudioSource child for each clip, audio0 to audio30, before
    /// soundHandler is added to it.
    /// </summary>
    private const int KAUDIOCLIPS = 31;
    /// <summary>
    /// The order sets both each flag's x position and its index in the flags list; each name is
    /// also what getLanguageForFlagName receives.
    /// </summary>
    private static readonly string[] KFLAGS = { "Toggle_en", "Toggle_cn", "Toggle_de" };

    public static void register() {
        EngineHost.registerScene(KMENU, buildMenu);
        EngineHost.registerScene(KSINGLE, buildSingle);
        EngineHost.registerScene(KHIGHSCORE, buildHighscore);
    }

    /// <summary>
    /// The parent is set first because SetParent keeps the world position by default; setting
    /// localPosition afterwards makes aX, aY an offset from the parent. A null aTag leaves the
    /// default tag.
    /// </summary>
    private static GameObject make(string aName, GameObject aParent = null, float aX = 0f, float aY = 0f, string aTag = null) {
        GameObject go = new GameObject(aName);
        if (aParent != null) {
            go.transform.SetParent(aParent.transform);
        }
        go.transform.localPosition = new Vector3(aX, aY, 0f);
        if (aTag != null) {
            go.tag = aTag;
        }
        return go;
    }

    private static Text label(string aName, GameObject aParent, string aText = "") {
        Text text = make(aName, aParent).AddComponent<Text>();
        text.text = aText;
        return text;
    }

    /// <summary>
    /// A button whose click calls aMethod on aTarget, as a scene's inspector wires it.
    /// </summary>
    private static Button button(string aName, GameObject aParent, float aX, float aY, Object aTarget, string aMethod, params object[] aArgument) {
        // Image and CanvasRenderer come before Button. With a null aTarget the button is returned
        // unwired, so the caller can add its own listener, as hintBar does.
        GameObject go = make(aName, aParent, aX, aY);
        go.AddComponent<Image>();
        go.AddComponent<CanvasRenderer>();
        Button b = go.AddComponent<Button>();
        if (aTarget == null) {
            return b;
        }
        // Only the first extra argument is passed; any further ones are ignored.
        if (aArgument.Length > 0) {
            b.onClick.AddPersistentListener(aTarget, aMethod, aArgument[0]);
        } else {
            b.onClick.AddPersistentListener(aTarget, aMethod);
        }
        return b;
    }

    private static Sprite blankSprite() {
        // A 64x64 texture is set white pixel by pixel, and the sprite covers all of it with a
        // centred pivot.
        Texture2D texture = new Texture2D(64, 64);
        for (int x = 0; x < 64; x++) {
            for (int y = 0; y < 64; y++) {
                texture.SetPixel(x, y, Color.white);
            }
        }
        return Sprite.Create(texture, new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f));
    }

    private static void buildMenu() {
        GameObject sound = make("soundManager");
        for (int i = 0; i < KAUDIOCLIPS; i++) {
            make("audio" + i, sound).AddComponent<AudioSource>();
        }
        sound.AddComponent<soundHandler>();
        make("localizationManager").AddComponent<localizationManager>();
        make("questionManager").AddComponent<questionManager>();
        make("highScoreUtils").AddComponent<highScoreUtils>();
        make("achievementmanager").AddComponent<achievementmanager>();
        make("energysystem").AddComponent<energysystem>();
        make("gameInitializer").AddComponent<gameInitializer>();
        make("UnityAdsInitializer").AddComponent<UnityAdsInitializer>();
        menuLocalization menuLoc = make("menuLocalization").AddComponent<menuLocalization>();

        // Only the play button also gets a RaycastMask.
        menuButton("button_menu_play", 0f, 100f, KSINGLE).gameObject.AddComponent<RaycastMask>();
        menuButton("button_menu_highscore", 0f, 0f, KHIGHSCORE);

        List<Toggle> flags = new List<Toggle>();
        for (int i = 0; i < KFLAGS.Length; i++) {
            GameObject flag = make(KFLAGS[i], null, -100f + 100f * i, -150f);
            Toggle toggle = flag.AddComponent<Toggle>();
            flags.Add(toggle);
            // Each pass declares its own toggle and flag, so each lambda captures its own pair but
            // shares the flags list. Switching one flag on sets the others off. Any call with
            // false returns at once, so only the flag turned on changes the language.
            toggle.onValueChanged.AddListener(aOn => {
                if (!aOn) {
                    return;
                }
                foreach (Toggle other in flags) {
                    if (other != toggle) {
                        other.isOn = false;
                    }
                }
                // For example, switching on Toggle_de looks up the language for the name
                // "Toggle_de", sets it and then refreshes the menu texts.
                localizationManager.instance.setNewLanguage(localizationManager.instance.getLanguageForFlagName(flag.name));
                menuLoc.setNewLocale();
            });
        }

        GameObject volume = make("volumeSlider", null, 0f, -250f);
        Slider slider = volume.AddComponent<Slider>();
        // The value is set before the persistent listener is added, so this start value of 1 does
        // not call setVolume.
        slider.value = 1f;
        optionsSlider options = volume.AddComponent<optionsSlider>();
        slider.onValueChanged.AddPersistentListener(options, "setVolume");
        // The "muted" child image starts disabled.
        make("muted", volume).AddComponent<Image>().enabled = false;

        GameObject optionsTextObject = make("optionsText", null, 0f, -300f);
        optionsTextObject.AddComponent<Text>();
        optionsTextObject.AddComponent<optionsText>();
        make("center", null, 200f, 200f, "centerRotation");
        // The star is placed 60 units right of the object tagged centerRotation.
        make("rotatingStar", null, 260f, 200f).AddComponent<rotator>();
        GameObject fb = make("fbLoginButton", null, 0f, -350f);
        fb.AddComponent<fbloginbutton>();
        // The child fbButton calls buttonClicked on its parent's fbloginbutton.
        button("fbButton", fb, 0f, 0f, fb.GetComponent<fbloginbutton>(), "buttonClicked");
    }

    private static Button menuButton(string aName, float aX, float aY, string aScene) {
        GameObject go = make(aName, null, aX, aY);
        sceneOpener opener = go.AddComponent<sceneOpener>();
        Image image = go.AddComponent<Image>();
        image.sprite = blankSprite();
        ((RectTransform)go.transform).sizeDelta = new Vector2(200f, 80f);
        Button b = go.AddComponent<Button>();
        // A click calls openScene on this button's own sceneOpener with the target scene name,
        // such as KSINGLE for the play button.
        b.onClick.AddPersistentListener(opener, "openScene", aScene);
        GameObject labels = make("labels", go);
        menuButtonLocHandler loc = labels.AddComponent<menuButtonLocHandler>();
        // The two texts are handed over in this order: label first, then labelShadow.
        loc.m_texts = new[] { label("label", labels), label("labelShadow", labels) };
        return b;
    }

    private static void buildSingle() {
        // Camera.main finds this object by the MainCamera tag. slotButtonHandler reaches
        // singleHandler through it, so the handler and the score script sit on the camera.
        GameObject cam = make("Main Camera", null, 0f, 0f, "MainCamera");
        cam.AddComponent<Camera>();
        singleHandler handler = cam.AddComponent<singleHandler>();
        cam.AddComponent<singlePlayerScore>();

        GameObject popup = make("achievementPopup");
        Animation animation = popup.AddComponent<Animation>();
        AnimationClip grow = new AnimationClip { length = 1f };
        // The event is at the very end of the 1 s grow clip, so startIdle is called once the grow
        // clip has played through.
        grow.AddEvent(new AnimationEvent { time = 1f, functionName = "startIdle" });
        animation.AddClip(grow, "achGrow");
        animation.AddClip(new AnimationClip { length = 1f }, "achIdle");
        popup.AddComponent<achPopupIdleInit>();
        make("particles", popup).AddComponent<ParticleSystem>();
        // Closing the popup calls checkForMoreAchievements on the scene's singleHandler.
        button("achCloseButton", popup, 0f, -60f, handler, "checkForMoreAchievements");
        label("achNameText", popup);

        GameObject slotCanvas = make("slotCanvas", null, 0f, 150f);
        handler.slotCanvas = slotCanvas.AddComponent<Canvas>();
        slotCanvas.AddComponent<HorizontalLayoutGroup>();

        // The slot is a template turned into handler.slotPrefab by makeAsset. slotButtonHandler
        // depends on this layout: it reads the Text under slotButton, goes up to the slot and
        // disables the RawImage named "slotchar".
        GameObject slot = make("slot");
        slot.AddComponent<RawImage>();
        make("slotchar", slot).AddComponent<RawImage>();
        GameObject slotButtonObject = make("slotButton", slot);
        slotButtonObject.AddComponent<Image>();
        Button slotButton = slotButtonObject.AddComponent<Button>();
        slotButton.onClick.AddPersistentListener(slotButtonObject.AddComponent<slotButtonHandler>(), "slotButtonClicked");
        label("slotText", slotButtonObject);
        handler.slotPrefab = EngineHost.makeAsset(slot);

        GameObject letters = make("letters", null, 0f, -200f);
        for (int i = 1; i <= 18; i++) {
            // There are two rows of nine, tagged charButton. Column (i-1)%9 gives x = -170 +
            // 40*column, from -170 to 150, and row (i-1)/9 gives y 0 or -50. For example, i = 10
            // lands at (-170, -50).
            GameObject charButton = make("charButton" + i, letters, -170f + 40f * ((i - 1) % 9), -50f * ((i - 1) / 9), "charButton");
            charButton.AddComponent<Image>();
            Button b = charButton.AddComponent<Button>();
            b.onClick.AddPersistentListener(charButton.AddComponent<charButtonText>(), "onClicked");
            label("letter", charButton);
        }

        for (int bar = 1; bar <= 4; bar++) {
            hintBar(bar);
        }
        for (int star = 1; star <= 4; star++) {
            // Stars 1 to 4 sit at x -60, 0, 60 and 120, tagged "stars", and starIndex stays
            // 1-based.
            GameObject starIcon = make("starIcon" + star, null, -120f + 60f * star, 300f, "stars");
            starIcon.AddComponent<ParticleSystem>();
            starIcon.AddComponent<singleStar>().starIndex = star;
        }

        GameObject levelBar = make("levelBar", null, 0f, 350f);
        singleLevelDisplay level = levelBar.AddComponent<singleLevelDisplay>();
        level.m_fillGameObject = make("levelFill", levelBar);
        // The Filled type is what makes show list this image as "fill".
        level.m_fillGameObject.AddComponent<Image>().type = Image.Type.Filled;
        level.m_leveltext = label("levelText", levelBar);

        // singlePlayerScore.setScore finds this singlePointsText with FindObjectOfType to refresh
        // it.
        make("pointsText", null, 150f, 350f).AddComponent<Text>().gameObject.AddComponent<singlePointsText>();
        make("timeText", null, -150f, 350f).AddComponent<Text>().gameObject.AddComponent<singleTimeText>();
        make("energyText", null, 150f, 300f).AddComponent<Text>().gameObject.AddComponent<singleplayerenergytext>();
        button("skipButton", null, -150f, -350f, handler, "skipButtonClicked");
        button("resetSlotsButton", null, -50f, -350f, handler, "resetSlots");
        button("shopButton", null, 50f, -350f, handler, "openEnergyShop");
        backButton();

        GameObject moneyCanvas = make("moneyCanvas");
        handler.moneyCanvas = moneyCanvas.AddComponent<Canvas>();
        Text money = label("moneyEnergyText", moneyCanvas);
        // moneyEnergyText is given the Text on its own object.
        money.gameObject.AddComponent<moneyEnergyText>().energyText = money;
        splocalizator loc = make("splocalizator", moneyCanvas).AddComponent<splocalizator>();
        loc.energyText = label("energyLabel", loc.gameObject);
        loc.watchVideoText = label("watchVideoLabel", loc.gameObject);
        loc.shareFBText = label("shareFBLabel", loc.gameObject);
        loc.freeText = label("freeLabel", loc.gameObject);
        loc.shareFBButtonText = label("shareFBButtonLabel", loc.gameObject);
        GameObject video = make("watchVideo", moneyCanvas);
        // watchVideo holds the adshandler, and the button beside it calls ShowRewardedAd on it.
        button("watchVideoButton", moneyCanvas, 0f, -100f, video.AddComponent<adshandler>(), "ShowRewardedAd");
        button("closeShopButton", moneyCanvas, 0f, -200f, handler, "closeEnergyShop");
        // The shop canvas is deactivated only after all its children and references are in place.
        moneyCanvas.SetActive(false);
    }

    /// <summary>
    /// Children in the order the scripts index them: hintText, hintNR, the mask holding the timer,
    /// tiima, the hint button, buttonOpen.
    /// </summary>
    private static void hintBar(int aBar) {
        // Bars are tagged hintBars and placed at y = 150 - 60*bar, which gives 90, 30, -30 and -90
        // for bars 1 to 4.
        GameObject bar = make("hintBar" + aBar, null, 0f, 150f - 60f * aBar, "hintBars");
        label("hintText", bar);
        label("hintNR", bar, aBar.ToString());
        GameObject mask = make("mask", bar);
        mask.AddComponent<Mask>();
        // Bar 1 keeps only hintText, hintNR and mask: no timer, tiima, hint button or buttonOpen.
        if (aBar == 1) {
            return;
        }
        GameObject timerObject = make("timer", mask);
        Image fill = timerObject.AddComponent<Image>();
        fill.type = Image.Type.Filled;
        singleHintTimer timer = timerObject.AddComponent<singleHintTimer>();
        timer.fill = fill;
        make("tiima", bar).AddComponent<Image>();
        Button hint = button("hintButton", bar, 100f, 0f, null, null);
        // The bar number is the argument, so each button tells hintButtonClicked which bar it
        // belongs to.
        hint.onClick.AddPersistentListener(hint.gameObject.AddComponent<hintButtonHandler>(), "hintButtonClicked", aBar);
        // At the start only bar 2's hint button can be clicked; bars 3 and 4 are not interactable.
        hint.interactable = aBar == 2;
        label("hintButtonText", hint.gameObject, hintButtonHandler.buttonTextDefault);
        // buttonOpen calls skipHint on the timer of this same bar.
        Button open = button("buttonOpen", bar, 150f, 0f, timer, "skipHint");
        label("buttonOpenText", open.gameObject);
    }

    private static void backButton() {
        GameObject back = make("backButton", null, -200f, 400f);
        // The back button calls openScene on the backButton's own sceneOpener with KMENU.
        button("back", back, 0f, 0f, back.AddComponent<sceneOpener>(), "openScene", KMENU);
    }

    private static void buildHighscore() {
        // Both rows are tagged highscorerankobject, myRank at y 100 and topRank at y 200.
        rankRow("myRank", 100f);
        rankRow("topRank", 200f);
        make("rankManager").AddComponent<highscorerankmanager>();

        playerhighscore player = make("playerhighscore", null, 0f, 0f).AddComponent<playerhighscore>();
        player.playerTextExp = label("playerScore", player.gameObject);
        player.playerTextLevel = label("playerLevel", player.gameObject);
        player.facebookName = label("playerName", player.gameObject);

        latestAchievementsManager latest = make("latestAchievements", null, 0f, -100f).AddComponent<latestAchievementsManager>();
        latest.latestAchievements = new GameObject[3];
        for (int i = 0; i < 3; i++) {
            // ach1 to ach3 sit at x -100, 0 and 100.
            latest.latestAchievements[i] = achievementStar("ach" + (i + 1), latest.gameObject, -100f + 100f * i, 0f);
        }

        GameObject panel = make("achievementsPanel", null, 0f, -200f);
        achievementsZoom zoom = panel.AddComponent<achievementsZoom>();
        button("resetStarsButton", panel, 200f, 200f, zoom, "resetStars");
        GameObject holder = make("achHolder", panel, -120f, -75f);
        for (int id = 1; id <= 24; id++) {
            // A grid of six columns under achHolder at (-120, -75): x = 60*((id-1)%6) and y =
            // -60*((id-1)/6). For example, id 7 sits at (0, -60). The cast makes ids 1 to 24 the
            // enum values.
            GameObject star = achievementStar("achStar" + id, holder, 60f * ((id - 1) % 6), -60f * ((id - 1) / 6));
            star.AddComponent<ralneNexItem>().achievementid = (ralneNexConst.ERalneNexId)id;
            Button b = star.AddComponent<Button>();
            // Each click passes that star's own GameObject to clickToggle.
            b.onClick.AddPersistentListener(zoom, "clickToggle", star);
        }

        GameObject showButton = make("achievementsButton", null, 0f, -150f);
        showButton.AddComponent<buttonShowAchievements>().achPanel = panel;
        // showAllToggle is called on the buttonShowAchievements whose achPanel was set one line
        // above.
        button("showAchievements", showButton, 0f, 0f, showButton.GetComponent<buttonShowAchievements>(), "showAllToggle");
        backButton();
    }

    private static void rankRow(string aName, float aY) {
        GameObject row = make(aName, null, 0f, aY, "highscorerankobject");
        highscorerankplayer rank = row.AddComponent<highscorerankplayer>();
        // Each row's rank and level fields point at its own two Text children.
        rank.rank = label("rank", row);
        rank.level = label("level", row);
    }

    /// <summary>
    /// An Image with achStar and its Text as first child (achievementsZoom enlarges child 0).
    /// </summary>
    private static GameObject achievementStar(string aName, GameObject aParent, float aX, float aY) {
        // The Image comes first, then the Text child at index 0, and then achStar.
        GameObject star = make(aName, aParent, aX, aY);
        star.AddComponent<Image>();
        label("text", star);
        star.AddComponent<achStar>();
        return star;
    }
}
