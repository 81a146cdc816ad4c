/*
 * Maps each scene name to the method that builds it and supplies the builder helpers every scene
 * uses. Each helper creates a fresh GameObject, parents it, resets its local position and returns
 * the added component, so callers chain field assignments on the result. HomeScene also builds the
 * managers, the item catalogue and the pop-up templates. PopupTestScene reuses the pop-up builder
 * without the other managers. Program.Start calls Register before loading a scene by name, so
 * registration has to come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene and prefab files would hold: each scene is a method that builds its objects
/// and sets their inspector fields. Prefabs are built under an inactive holder. Art is blank:
/// a sprite is a placeholder with a name.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// These names are what SceneManager.LoadScene and the program's first argument use; for
    /// example, "GameScene" runs GameScene. A name not listed here has no builder.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("HomeScene", HomeScene);
        Engine.RegisterScene("GameScene", GameScene);
        Engine.RegisterScene("StageScene", StageScene);
        Engine.RegisterScene("InventoryScene", InventoryScene);
        Engine.RegisterScene("PopupTestScene", PopupTestScene);
    }

    #region helpers
    /// <summary>
    /// The position is reset after parenting, so the object sits at its parent's origin, or at the
    /// world origin without a parent. Passing active as false makes an inactive holder, and
    /// anything built under it is inactive in the hierarchy too.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = Vector3.zero;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Places the object at (x, y) in the parent's space with z 0. For example, Go("Hoop", null,
    /// -7, 1) puts the hoop at world (-7, 1).
    /// </summary>
    static GameObject Go(string name, GameObject parent, float x, float y)
    {
        var go = Go(name, parent);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// The object is created with a RectTransform, which the cast relies on, and width and height
    /// go into sizeDelta. This helper has no active flag, so rects start active.
    /// </summary>
    static RectTransform Rect(string name, GameObject parent, float width, float height)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = Vector3.zero;
        var rect = (RectTransform)go.transform;
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    /// <summary>
    /// Each call makes a new blank sprite, so two calls with one name give two distinct sprites
    /// that share only the name.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    /// <summary>
    /// The text defaults to empty, and the new object is a child of parent at its origin.
    /// </summary>
    static TextMeshProUGUI Tmp(GameObject parent, string name, string text = "")
    {
        var t = Go(name, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Same as Tmp but with the UI Text component, which the pop-up texts built below use.
    /// </summary>
    static Text Txt(GameObject parent, string name, string text = "")
    {
        var t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Without a sprite name the image keeps none, and Program.Look then prints no sprite for it.
    /// </summary>
    static Image Img(GameObject parent, string name, string sprite = null)
    {
        var image = Go(name, parent).AddComponent<Image>();
        if (sprite != null) image.sprite = Art(sprite);
        return image;
    }

    /// <summary>
    /// A world sprite at (x, y) local to parent, holding a blank sprite named sprite.
    /// </summary>
    static SpriteRenderer Spr(GameObject parent, string name, string sprite, float x, float y)
    {
        var renderer = Go(name, parent, x, y).AddComponent<SpriteRenderer>();
        renderer.sprite = Art(sprite);
        return renderer;
    }

    /// <summary>A button labelled with its name, calling the handler set in the inspector.</summary>
    static Button Btn(GameObject parent, string name, UnityAction handler)
    {
        // The Text label equals the object's name, which is how Program.Tap finds a button and how
        // Look shows it. The handler is added as a persistent listener.
        var go = Go(name, parent);
        go.AddComponent<Text>().text = name;
        var button = go.AddComponent<Button>();
        button.onClick.AddPersistentListener(handler);
        return button;
    }

    /// <summary>
    /// When a handler is given, it receives the toggle itself as its argument. Without one, the
    /// toggle gets no listener here.
    /// </summary>
    static Toggle Tgl(GameObject parent, string name, UnityAction<Toggle> handler = null)
    {
        var toggle = Go(name, parent).AddComponent<Toggle>();
        if (handler != null) toggle.onValueChanged.AddPersistentListener(handler, toggle);
        return toggle;
    }

    /// <summary>
    /// Adds the pop-up component to a new child of holder. Every caller below passes the inactive
    /// PopupPrefabs holder.
    /// </summary>
    static T Popup<T>(GameObject holder, string name) where T : PopupBase
    {
        return Go(name, holder).AddComponent<T>();
    }

    /// <summary>
    /// Each scene that needs a camera makes its own, tagged MainCamera. GameScene parents it to its
    /// camera container.
    /// </summary>
    static Camera MainCamera(GameObject parent = null)
    {
        var go = Go("Main Camera", parent);
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }
    #endregion

    #region HomeScene
    /// <summary>
    /// Builds the camera first, then the shared managers and pop-ups, then the menu.
    /// </summary>
    static void HomeScene()
    {
        MainCamera();
        PersistentManagers();

        var home = Go("UIHome").AddComponent<UIHome>();
        // Each tuple pairs a button name with its handler, and the loop turns each pair into a Btn
        // with a ButtonSound. For example, "Shop" calls OnTouchShopButton.
        var handlers = new (string, UnityAction)[]
        {
            ("Arcade", home.OnTouchArcadeGameMode), ("Stage", home.OnTouchStageGameMode),
            ("Time", home.OnTouchTimeGameMode), ("Distance", home.OnTouchDistanceGameMode),
            ("Setting", home.OnTouchButtonSetting), ("MoreGame", home.OnTouchButtonMoreGame),
            ("Rating", home.OnTouchButtonRating), ("Shop", home.OnTouchShopButton)
        };
        foreach (var (name, handler) in handlers) Btn(home.gameObject, name, handler).gameObject.AddComponent<ButtonSound>();
    }

    static void PersistentManagers()
    {
        // GameManager comes first, followed by the mode info, the item catalogue, the pop-ups and
        // the remaining managers.
        Go("GameManager").AddComponent<GameManager>();

        var modes = Go("GameModeInfoHolder").AddComponent<GameModeInfoHolder>();
        // One entry per mode. Only TIME sets beginTime (60) and only DISTANCE sets beginDistance
        // (3); the other modes keep 0.
        modes.modeInfos = new List<GameModeInfoItem>
        {
            Mode(GameModeType.ARCADE, "Drag back from the ball and let go to shoot.\\nA miss costs a life."),
            Mode(GameModeType.TIME, "Score before the clock runs out.\\nEach goal adds 10 seconds.", beginTime: 60),
            Mode(GameModeType.DISTANCE, "Each goal takes you a meter farther.\\nEach miss takes one back.", beginDistance: 3),
            Mode(GameModeType.STAGE, "Score with the 10 balls of each stage.\\nA miss costs a life.")
        };

        var items = Go("ItemHolder");
        var holder = items.AddComponent<ItemHolder>();
        // Three balls priced 0, 100 and 300. The free default has an empty notification text.
        holder.ballItems = new List<BallItem>
        {
            Ball(items, "Ball_Default_2", 0, ""),
            Ball(items, "Ball_Fire", 100, "Your fire ball is waiting for you!"),
            Ball(items, "Ball_Gold", 300, "Shine with the gold ball today!")
        };
        // Two hoops, at prices 0 and 300.
        holder.hoopItems = new List<HoopItem> { Hoop(items, "Hoop_1", 0), Hoop(items, "Hoop_2", 300) };
        // Two worlds, each with its own sky colour.
        holder.worldItem = new List<WorldItem> { World(items, "World_City", new Color(0.5f, 0.7f, 1f)), World(items, "World_Beach", new Color(1f, 0.8f, 0.5f)) };

        // The pop-ups are built along with the managers, so a PopupManager exists in every scene
        // built with these managers.
        Popups();
        Go("GameEventBroadcaster").AddComponent<GameEventBroadcaster>();
        Go("AdManager").AddComponent<AdManager>();
        var sounds = Go("BasketSoundManager").AddComponent<BasketSoundManager>();
        // Makes one SoundStruct per SoundType value, each with a blank clip named after the value
        // in lower case.
        sounds.sounds = Enum.GetValues<SoundType>().Select(t => new SoundStruct { type = t, clip = new AudioClip { name = t.ToString().ToLower() } }).ToList();
        Go("VibrateController").AddComponent<VibrateController>();
        Go("UserInteractManager").AddComponent<UserInteractManager>();
        Go("BackButtonManager").AddComponent<BackButtonManager>();
        // The push manager gets three notification texts.
        Go("PushNotificationManager").AddComponent<PushNotificationManager>().notiText = new List<string>
        {
            "The hoop misses you! Come back and shoot.", "Can you beat your best score today?", "Your daily shots are waiting."
        };
    }

    /// <summary>
    /// The mode type is stored twice, on the item and on its info. beginTime and beginDistance
    /// default to 0.
    /// </summary>
    static GameModeInfoItem Mode(GameModeType type, string tutorial, float beginTime = 0, int beginDistance = 0)
    {
        var info = new GameModeInfo { modeType = type, tutorial = tutorial, beginTime = beginTime, beginDistance = beginDistance };
        return new GameModeInfoItem { type = type, info = info };
    }

    static BallItem Ball(GameObject parent, string name, int price, string noti)
    {
        // The item object and its sprite share one name, for example Ball_Fire.
        var ball = Go(name, parent).AddComponent<BallItem>();
        ball.ball = Art(name);
        ball.price = price;
        ball.notiString = noti;
        return ball;
    }

    static HoopItem Hoop(GameObject parent, string name, int price)
    {
        // Sprite names are the item name plus a suffix, for example Hoop_2_axle. The net is a
        // named Material, and the advert background reuses the bare name.
        var hoop = Go(name, parent).AddComponent<HoopItem>();
        hoop.axle = Art(name + "_axle");
        hoop.basket = Art(name + "_basket");
        hoop.basketFront = Art(name + "_front");
        hoop.netBack = Art(name + "_netBack");
        hoop.basketNetFront = Art(name + "_netFront");
        hoop.netFront = new Material { name = name + "_net" };
        hoop.adverBackground = Art(name);
        hoop.price = price;
        return hoop;
    }

    static WorldItem World(GameObject parent, string name, Color sky)
    {
        // The main background uses the bare name, and the tile uses the name plus _tile.
        var world = Go(name, parent).AddComponent<WorldItem>();
        world.mainBackground = Art(name);
        world.subBackground = Art(name + "_tile");
        world.skyColor = sky;
        return world;
    }
    #endregion

    #region pop-ups
    /// <summary>PopupManager with its root, dim, camera and one prefab per pop-up.</summary>
    static void Popups()
    {
        // All of these are children of the manager's object: the dim, the PopupRoot object set as
        // initiateRoot, a camera and the inactive template holder.
        var go = Go("PopupManager");
        var manager = go.AddComponent<PopupManager>();
        manager.dimBackground = Go("DimBackground", go).AddComponent<PopupDimBackground>();
        // The dim starts without blocking raycasts, and Program.Tap treats only a blocking dim as
        // covering what comes before it. This line needs a CanvasGroup on the dim's object once
        // PopupDimBackground has been added.
        manager.dimBackground.GetComponent<CanvasGroup>().blocksRaycasts = false;
        manager.initiateRoot = Go("PopupRoot", go);
        manager.useDim = true;
        // Depth 10 makes this camera draw after cameras of lower depth.
        Go("PopupCamera", go).AddComponent<Camera>().depth = 10;
        // An inactive holder, so each pop-up built below stays inactive as a template.
        var holder = Go("PopupPrefabs", go, false);

        var message = Popup<PopupMessage>(holder, "PopupMessage");
        message.messageContent = Txt(message.gameObject, "Message");
        // The pop-up keeps the OK button's own Text label.
        message.textDismiss = Btn(message.gameObject, "OK", message.OnClick_Dismiss).GetComponent<Text>();

        var yesNo = Popup<PopupYesNo>(holder, "PopupYesNo");
        yesNo.messageContentLabel = Txt(yesNo.gameObject, "Message");
        yesNo.okLabel = Btn(yesNo.gameObject, "OK", yesNo.OnClick_OK).GetComponent<Text>();
        yesNo.cancelLabel = Btn(yesNo.gameObject, "Cancel", yesNo.OnClick_Cancel).GetComponent<Text>();

        var loading = Popup<PopupLoading>(holder, "PopupLoading");
        loading.loadingText = Txt(loading.gameObject, "LoadingText");
        loading.animations = Go("Animations", loading.gameObject);
        // Three images under Animations, all named Circle and all using the circle sprite.
        loading.circleObjs = Enumerable.Range(1, 3).Select(i => Img(loading.animations, "Circle", "circle").gameObject).ToArray();
        loading.spawnTimes = 0.2f;

        var endGame = Popup<PopupEndGame>(holder, "PopupEndGame");
        endGame.bestText = Tmp(endGame.gameObject, "Best");
        endGame.scoreText = Tmp(endGame.gameObject, "Score");
        Btn(endGame.gameObject, "Retry", endGame.OnTouchRetryButton);
        Btn(endGame.gameObject, "Home", endGame.OnTouchHomeButton);

        var classic = Popup<PopupGameEndClassic>(holder, "PopupGameEndClassic");
        classic.scoreText = Tmp(classic.gameObject, "Score");
        classic.bestScoreText = Tmp(classic.gameObject, "Best");
        classic.starsNumberText = Tmp(classic.gameObject, "Stars");
        classic.watchVideoBtn = Btn(classic.gameObject, "WatchVideo", classic.OnTouchWatchVideoCallback);
        Btn(classic.gameObject, "Rate", classic.OnTouchRatingButton);
        Btn(classic.gameObject, "Retry", classic.OnTouchRetryButton);
        Btn(classic.gameObject, "Home", classic.OnTouchHomeButton);

        var reward = Popup<PopupReward>(holder, "PopupReward");
        reward.dimBackground = Img(reward.gameObject, "RewardDim");
        reward.glowObj = Img(reward.gameObject, "Glow", "glow").gameObject;
        reward.missionText = Txt(reward.gameObject, "Mission", "You got a new item!");
        reward.ball = UIBall(reward.gameObject);
        reward.hoop = UIHoop(reward.gameObject);
        Btn(reward.gameObject, "Get", reward.OnTouchGetButton);

        var continues = Popup<PopupContinues>(holder, "PopupContinues");
        continues.ballSprite = Img(continues.gameObject, "Ball");
        continues.ballPanel = Txt(continues.gameObject, "BallPanel", "Watch a video for 2 more balls").gameObject;
        // Each timer image is a child of its panel, so deactivating a panel also hides its timer.
        continues.ballTimer = Img(continues.ballPanel, "BallTimer", "timer");
        continues.timePanel = Txt(continues.gameObject, "TimePanel", "Watch a video for 10 more seconds").gameObject;
        continues.timeTimer = Img(continues.timePanel, "TimeTimer", "timer");
        Btn(continues.gameObject, "OK", continues.OnTouchOkButton);
        continues.skipButton = Btn(continues.gameObject, "Skip", continues.OnTouchSkipButton);

        var pause = Popup<PopupPause>(holder, "PopupPause");
        Btn(pause.gameObject, "Resume", pause.OnTouchResumeButton);
        Btn(pause.gameObject, "Home", pause.OnTouchBackToHomeButton);

        var settings = Popup<PopupSettings>(holder, "PopupSetting");
        settings.music = Tgl(settings.gameObject, "Music", settings.OnToggleMusicChange);
        settings.vibrate = Tgl(settings.gameObject, "Vibrate", settings.OnToggleVibrateChange);
        Btn(settings.gameObject, "Credit", settings.OnTouchCreditButton);
        Btn(settings.gameObject, "Close", settings.OnTouchHomeButton);

        var rewardInfo = Popup<PopupRewardInfo>(holder, "PopupRewardInfo");
        rewardInfo.ball = UIBall(rewardInfo.gameObject);
        rewardInfo.missionText = Txt(rewardInfo.gameObject, "Mission", "Score 10 perfect goals");
        rewardInfo.progressText = Txt(rewardInfo.gameObject, "Progress", "0/10");
        rewardInfo.progressBar = Img(rewardInfo.gameObject, "ProgressBar", "bar");
        Btn(rewardInfo.gameObject, "OK", rewardInfo.OnTouchOKButton);
        Btn(rewardInfo.gameObject, "Try", rewardInfo.OnTouchTryButton);

        var moreGold = Popup<PopupGetMoreGold>(holder, "PopupGetMoreGold");
        moreGold.goldText = Tmp(moreGold.gameObject, "Gold");
        Btn(moreGold.gameObject, "GetGold", moreGold.OnTouchGetMoreGold);
        Btn(moreGold.gameObject, "Close", moreGold.OnTouchCloseButton);

        var rating = Popup<PopupRating>(holder, "PopupRating");
        Btn(rating.gameObject, "Rate", rating.OnTouchRateButton);
        Btn(rating.gameObject, "No", rating.OnTouchNoButton);

        var info = Popup<PopupInfomation>(holder, "PopupInfomation");
        info.contentText = Tmp(info.gameObject, "Content");
        // DontShowAgain is a toggle with no handler.
        info.dontShowToggle = Tgl(info.gameObject, "DontShowAgain");
        Btn(info.gameObject, "Start", info.OnTouchStartGame);

        var stageInfo = Popup<PopupStageInfo>(holder, "PopupStageInfo");
        stageInfo.stageNotext = Tmp(stageInfo.gameObject, "StageNo");
        stageInfo.levelInfoText = Txt(stageInfo.gameObject, "LevelInfo");
        stageInfo.playButton = Btn(stageInfo.gameObject, "Play", stageInfo.OnTouchPlayButton);
        Btn(stageInfo.gameObject, "Cancel", stageInfo.OnTouchCancelButton);

        // PopupNoti and PopupCommon get no fields set here.
        var noti = Popup<PopupNoti>(holder, "PopupNoti");
        var common = Popup<SELRATRA.PopupCommon>(holder, "PopupCommon");

        // All 16 pop-ups built above go to the manager as GameObjects, in build order.
        manager.prefabList = new PopupBase[] { message, yesNo, loading, endGame, classic, reward, continues, pause, settings, rewardInfo, moreGold, rating, info, stageInfo, noti, common }
            .Select(p => p.gameObject).ToArray();
    }

    static UIBall UIBall(GameObject parent)
    {
        // The Image and UIBall share the Ball object, and ballImage is that image, with no sprite
        // yet.
        var ball = Img(parent, "Ball").gameObject.AddComponent<UIBall>();
        ball.ballImage = ball.GetComponent<Image>();
        return ball;
    }

    static UIHoop UIHoop(GameObject parent)
    {
        // Four images without sprites under a Hoop object.
        var hoop = Go("Hoop", parent).AddComponent<UIHoop>();
        hoop.axle = Img(hoop.gameObject, "Axle");
        hoop.basket = Img(hoop.gameObject, "Basket");
        hoop.basketFrontNet = Img(hoop.gameObject, "FrontNet");
        hoop.basketBackNet = Img(hoop.gameObject, "BackNet");
        return hoop;
    }
    #endregion

    #region PopupTestScene
    /// <summary>
    /// Builds only a camera and the pop-ups, without the other managers, then a panel of test
    /// buttons.
    /// </summary>
    static void PopupTestScene()
    {
        MainCamera();
        Popups();
        var test = Go("PopupManagerTest").AddComponent<PopupManagerTest>();
        // Kept with the pop-ups, after their dim, so that its buttons are drawn above the dim and can be
        // pressed while a pop-up shows.
        UnityEngine.Object.DontDestroyOnLoad(test.gameObject);
        // Each button's name matches the test it runs; for example, tap Message calls
        // TestPopupMessage.
        Btn(test.gameObject, "Message", test.TestPopupMessage);
        Btn(test.gameObject, "YesNo", test.TestPopupYesNo);
        Btn(test.gameObject, "Loading", test.TestPopupLoading);
        Btn(test.gameObject, "TweakableLoading", test.TestTweakablePopupLoading);
        Btn(test.gameObject, "Reserve", test.TestReservePopup);
        Btn(test.gameObject, "HideHighest", test.OnTouchHideTheHighestPopup);
    }
    #endregion
}
