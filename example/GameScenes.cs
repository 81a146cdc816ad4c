/*
 * Builds the play scene's objects in world units and sets their inspector fields. It makes a
 * camera rig with a click area matching the view, a background with a tile prefab, the hoop and
 * its triggers, a solid backboard and ground, ball and gold managers with their prefabs, the score
 * pop-up and the in-game UI. Prefabs are built under an inactive holder, so the templates stay
 * inactive themselves. The HUD gets one hidden panel per game mode, and UIIngame receives the
 * table from mode to panel. Label and Effect reach each component's text field by reflection.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes beyond home: the game, the stage picker and the shop. World units: the view is 20 x
/// 11.25 around the origin, the hoop at (-7, 1), the ground's top at -4.5, the balls to the right.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Each call adds one more BoxCollider2D, so two calls on one object give two colliders, as the
    /// rim uses. The offset moves the box only sideways: with offsetX 0.85 and width 0.2, the box
    /// spans 0.75 to 0.95 right of the object's origin.
    /// </summary>
    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger, float offsetX = 0)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        box.offset = new Vector2(offsetX, 0);
        return box;
    }

    #region GameScene
    /// <summary>
    /// The order of steps matters because later fields point at earlier objects: the camera
    /// controller takes the background renderer only after the background exists, and the hider,
    /// score and UI come last.
    /// </summary>
    static void GameScene()
    {
        // Inactive holder for the tile, ball, dot and gold templates, so none of those templates
        // is active itself.
        var prefabs = Go("Prefabs", null, false);

        var container = Go("CameraContainer");
        var cameraController = container.AddComponent<CameraController>();
        cameraController.camera = MainCamera(container);
        // An orthographic size is half the view's height, so 5.625 gives the 11.25 units that the
        // click area and background also use. At 20 wide that is a 16:9 view.
        cameraController.camera.orthographicSize = 5.625f;
        cameraController.cameraContainer = container.transform;
        // The click area is a trigger child of the container, so it stays over the whole view when
        // the container moves.
        cameraController.ballClickedCol = Box(Go("BallClickArea", container), 20, 11.25f, true);

        var backgroundGo = Go("BackgroundController");
        var background = backgroundGo.AddComponent<BackgroundController>();
        // The main background is sized to the view exactly, 20 by 11.25 and centred on the origin.
        // The camera controller gets this renderer as its reference.
        background.mainBackground = Spr(backgroundGo, "MainBackground", "background", 0, 0);
        background.mainBackground.size = new Vector2(20, 11.25f);
        cameraController.background = background.mainBackground;
        // The first tile is centred at x 12.5 and is 5 wide, so it spans x 10 to 15 and starts at
        // the main background's right edge, x 10.
        var tile = Spr(backgroundGo, "BackgroundTile", "tile", 12.5f, 0);
        tile.size = new Vector2(5, 11.25f);
        background.backgrounds = new List<SpriteRenderer> { tile };
        // The tile template copies the scene tile's size and sits at the origin under the inactive
        // holder. The controller gets its GameObject, not the renderer.
        var tilePrefab = Spr(prefabs, "BackgroundTile", "tile", 0, 0);
        tilePrefab.size = tile.size;
        background.backgroundObj = tilePrefab.gameObject;

        BuildHoop();
        // The solid backboard at (-8.2, 2.6) is 0.3 wide and 2.5 tall. It covers x -8.35 to -8.05
        // and y 1.35 to 3.85, left of and above the hoop at (-7, 1).
        Box(Go("Backboard", null, -8.2f, 2.6f), 0.3f, 2.5f, false).gameObject.AddComponent<HoopBackboardCollision>();
        // The ground is centred at y -5 and is 1 tall, so its top is at -4.5. At 60 wide it runs
        // from x -30 to 30, far past both sides of the view.
        Box(Go("Ground", null, 0, -5), 60, 1, false).gameObject.AddComponent<GroundCollisionDectetor>();

        var ballManager = Go("BallManager").AddComponent<BallManager>();
        ballManager.ballContainer = Go("Balls").transform;
        // Three 4-by-1 boxes centred at x 2, 6 and 10 cover x 0 to 12 without gaps, between y -3.5
        // and -2.5. They lie on the balls' side, right of the hoop.
        ballManager.validBounds = new[]
        {
            new Bounds(new Vector3(2, -3), new Vector3(4, 1)),
            new Bounds(new Vector3(6, -3), new Vector3(4, 1)),
            new Bounds(new Vector3(10, -3), new Vector3(4, 1))
        };
        ballManager.ballPrefab = BallPrefab(prefabs);

        Go("GameModeController").AddComponent<GameModeController>();

        var goldManager = Go("GoldManager").AddComponent<GoldManager>();
        goldManager.goldHolder = Go("Golds").transform;
        // The spawn area is centred at (0, -1) and is 10 by 3, so it covers x -5 to 5 and y -2.5
        // to 0.5.
        goldManager.spawmBounds = new Bounds(new Vector3(0, -1), new Vector3(10, 3));
        // The gold template's trigger sits on the GoldController object. Its sprite is on a child
        // that also carries the CanvasGroup the controller references.
        var gold = Go("Gold", prefabs).AddComponent<GoldController>();
        Box(gold.gameObject, 0.6f, 0.6f, true);
        gold.sprite = Go("Coin", gold.gameObject).AddComponent<CanvasGroup>();
        gold.sprite.gameObject.AddComponent<SpriteRenderer>().sprite = Art("gold");
        goldManager.goldPrefab = gold.gameObject;

        // The two score texts are children of a 200-by-100 rect and start hidden. Their appear
        // point is a world transform 1.5 above the hoop's centre, at y 2.5 against the hoop's 1.
        var hoopScore = Rect("HoopScore", null, 200, 100).gameObject.AddComponent<HoopScore>();
        hoopScore.scoreText = Tmp(hoopScore.gameObject, "HoopScoreText");
        hoopScore.perfectText = Tmp(hoopScore.gameObject, "PerfectText", "Perfect");
        hoopScore.scoreText.gameObject.SetActive(false);
        hoopScore.perfectText.gameObject.SetActive(false);
        hoopScore.appearWorldPos = Go("ScoreAppearPoint", null, -7, 2.5f).transform;
        hoopScore.fullScreenRect = Rect("FullScreen", null, 1334, 750);

        var hider = Go("BallHider").AddComponent<BallHider>();
        // These markers sit just outside the view: x -12 is beyond the left edge at -10, and y -6
        // is beneath the bottom edge at -5.625.
        hider.leftCam = Go("LeftCam", null, -12, 0).transform;
        hider.botCam = Go("BotCam", null, 0, -6).transform;

        BuildIngameUI();
    }

    /// <summary>
    /// Everything hangs under the Hoop object at (-7, 1), so every local offset below is relative
    /// to the hoop and moves with it.
    /// </summary>
    static void BuildHoop()
    {
        var hoopGo = Go("Hoop", null, -7, 1);
        var hoop = hoopGo.AddComponent<HoopController>();
        hoop.scoreChecker = Go("ScoreChecker", hoopGo).AddComponent<HoopScoreChecker>();
        // The score checker is a flat trigger 1.6 wide, spanning x -0.8 to 0.8 across the hoop's
        // centre. The rim triggers span 0.75 to 0.95 on each side, so each end meets a rim box
        // over 0.05.
        Box(hoop.scoreChecker.gameObject, 1.6f, 0.1f, true);
        var rim = Go("Rim", hoopGo);
        // Both rim boxes go on one object, which also gets the perfect checker, so that component
        // shares its object with both triggers.
        Box(rim, 0.2f, 0.2f, true, -0.85f);
        Box(rim, 0.2f, 0.2f, true, 0.85f);
        hoop.scoreChecker.perfectChecker = rim.AddComponent<HoopScoreChecker_TouchBasketCheck>();

        var view = Go("HoopView", hoopGo).AddComponent<HoopView>();
        view.axle = Spr(view.gameObject, "Axle", "axle", -1.2f, 1.5f);
        view.basket = Spr(view.gameObject, "Basket", "basket", 0, 0);
        view.basketFront = Spr(view.gameObject, "BasketFront", "basket_front", 0, 0);
        view.basketBackNet = Spr(view.gameObject, "BackNet", "net_back", 0, -0.5f);
        view.basketFrontNet = Spr(view.gameObject, "FrontNet", "net_front", 0, -0.5f);
        // The net is a SkinnedMeshRenderer on its own child, beside the two net sprites half a
        // unit below the basket.
        view.basketNet = Go("Net", view.gameObject).AddComponent<SkinnedMeshRenderer>();
        view.scoreTrans = Go("ScorePoint", view.gameObject, 0, 1.5f).transform;
        hoop.hoopView = view;

        var perfect = Spr(hoopGo, "PerfectEffect", "perfect_1", 0, 1);
        hoop.PerfectAnimate = perfect.gameObject.AddComponent<SpriteFrameByFrameAnimate>();
        // Range(1, 4) yields 1 to 4, so the frames are perfect_1 through perfect_4. The renderer
        // starts on perfect_1, and its object is deactivated after setup.
        hoop.PerfectAnimate.spriteList = Enumerable.Range(1, 4).Select(i => Art("perfect_" + i)).ToArray();
        hoop.PerfectAnimate.animatedSprite = perfect;
        hoop.PerfectAnimate.duration = 0.4f;
        hoop.PerfectAnimate.isLooping = false;
        perfect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the ball template: a 2D body with a 0.3-radius circle collider, the controller and
    /// its view on the same object, a trajectory with a dot template, a particle child and a shadow
    /// child 0.4 below.
    /// </summary>
    static GameObject BallPrefab(GameObject prefabs)
    {
        var go = Go("Ball", prefabs);
        var renderer = go.AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CircleCollider2D>().radius = 0.3f;
        var ball = go.AddComponent<BallController>();
        ball.BallCollider = go.AddComponent<CapsuleCollider>();
        ball.view = go.AddComponent<BallView>();
        ball.view.ball = renderer;
        ball.trajectory = go.AddComponent<TrajectoryScript>();
        // The dot template goes into the prefabs holder, not under the ball, so it is not part of
        // the ball's own hierarchy.
        ball.trajectory.dotPrefab = Spr(prefabs, "Dot", "dot", 0, 0).gameObject;
        var particle = Go("Particle", go);
        ball.showingParticle = particle.AddComponent<ParticleSystem>();
        particle.AddComponent<CFX_ShurikenThreadFix>();
        // The shadow keeps a reference back to the ball's controller.
        Spr(go, "Shadow", "shadow", 0, -0.4f).gameObject.AddComponent<BallShadow>().ball = ball;
        return go;
    }

    /// <summary>
    /// Each HUD panel is an inactive child of UIIngame and is listed in modeInfos by game mode. The
    /// Pause button sits outside the panels, so it is not hidden with them.
    /// </summary>
    static void BuildIngameUI()
    {
        var ui = Go("UIIngame").AddComponent<UIIngame>();
        Btn(ui.gameObject, "Pause", ui.OnTouchPauseButton);

        var arcade = Go("ArcadeHUD", ui.gameObject, false);
        Scores(arcade, GameModeType.ARCADE);
        Lives(arcade);
        GoldLabels(arcade);
        Effect<UIBonusEffect>(arcade, "Bonus");

        var time = Go("TimeHUD", ui.gameObject, false);
        Scores(time, GameModeType.TIME);
        // The time text's UITimeText is wired by hand on the text's own object instead of through
        // Label.
        var timeText = Tmp(time, "Time", "0s");
        timeText.gameObject.AddComponent<UITimeText>().text = timeText;
        GoldLabels(time);
        Effect<UIBonusEffect>(time, "Bonus");

        // The distance panel has no score pair: it holds only a meter, its effect and a best score
        // keyed to DISTANCE.
        var distance = Go("DistanceHUD", ui.gameObject, false);
        var meter = Tmp(distance, "Meter", "0m");
        meter.gameObject.AddComponent<UIMeterText>().text = meter;
        Effect<UIAddMeterEffect>(distance, "MeterEffect");
        Label<UIBestScoreText>(distance, "Best", "0").type = GameModeType.DISTANCE;

        var stage = Go("StageHUD", ui.gameObject, false);
        Scores(stage, GameModeType.STAGE);
        Label<UIStageText>(stage, "Stage", "");
        // The label starts at 10/10, matching the ten balls per stage named in the stage mode's
        // tutorial text.
        Label<UIRemainBallsText>(stage, "Balls", "10/10");
        Lives(stage);

        // There is one entry per mode, and the four panels built above are the only content.
        ui.modeInfos = new List<IngameUIModeInfo>
        {
            new IngameUIModeInfo { type = GameModeType.ARCADE, UIContent = arcade },
            new IngameUIModeInfo { type = GameModeType.TIME, UIContent = time },
            new IngameUIModeInfo { type = GameModeType.DISTANCE, UIContent = distance },
            new IngameUIModeInfo { type = GameModeType.STAGE, UIContent = stage }
        };

        // The stage-done view is an inactive child with a CanvasGroup. It holds the ball image,
        // the texts, the stars and the Next button.
        var done = Go("UIDoneStage").AddComponent<UIDoneStage>();
        done.view = Go("DoneStageView", done.gameObject, false).AddComponent<CanvasGroup>();
        done.ballSprite = Img(done.view.gameObject, "DoneBall");
        done.stageText = Tmp(done.view.gameObject, "DoneStage");
        done.bonusBallNumber = Tmp(done.view.gameObject, "BonusBalls");
        done.stars = Stars(done.view.gameObject);
        Btn(done.view.gameObject, "Next", done.OnTouchNextStage);

        var next = Go("NextStageController").AddComponent<NextStageController>();
        next.UiDoneStage = done;
        next.nextStageView = Go("NextStageView", next.gameObject).AddComponent<NextStageView>();
        // The view's background Image shares the NextStageView object. That object is deactivated
        // only after its text child exists.
        next.nextStageView.background = next.nextStageView.gameObject.AddComponent<Image>();
        next.nextStageView.stageText = Tmp(next.nextStageView.gameObject, "NextStageText");
        next.nextStageView.gameObject.SetActive(false);
    }

    /// <summary>A HUD label whose component sits on the text's own object.</summary>
    static T Label<T>(GameObject panel, string name, string text) where T : MonoBehaviour
    {
        // T must declare a public field named text that accepts a TextMeshProUGUI; otherwise
        // GetField returns null and SetValue throws. For example, Label<UIScoresText>(panel,
        // "Score", "0") gives one Score object showing 0 that carries both the text and the
        // component.
        var tmp = Tmp(panel, name, text);
        var label = tmp.gameObject.AddComponent<T>();
        typeof(T).GetField("text").SetValue(label, tmp);
        return label;
    }

    /// <summary>An effect that shows and hides its text, so the text is a child of its own.</summary>
    static T Effect<T>(GameObject panel, string name) where T : MonoBehaviour
    {
        // The component gets a child named after it plus Text, for example Bonus and BonusText.
        // That text starts inactive, and the same reflection rule as in Label applies.
        var effect = Go(name, panel).AddComponent<T>();
        var text = Tmp(effect.gameObject, name + "Text");
        text.gameObject.SetActive(false);
        typeof(T).GetField("text").SetValue(effect, text);
        return effect;
    }

    static void Scores(GameObject panel, GameModeType type)
    {
        // Only the Best label gets the mode, so each panel's best score is tied to that panel's
        // mode.
        Label<UIScoresText>(panel, "Score", "0");
        Label<UIBestScoreText>(panel, "Best", "0").type = type;
    }

    static void Lives(GameObject panel)
    {
        // The ball image and the effect text are children of the Lives label object, and the
        // effect starts hidden.
        var lives = Label<UILivesText>(panel, "Lives", "0");
        lives.ball = Img(lives.gameObject, "LivesBall");
        lives.ballTrans = lives.ball.transform;
        lives.addLivesEffectText = Tmp(lives.gameObject, "LivesEffect");
        lives.addLivesEffectText.gameObject.SetActive(false);
    }

    static void GoldLabels(GameObject panel)
    {
        // Adds a Gold label plus an AddGold effect whose AddGoldText child starts hidden.
        Label<UIGoldText>(panel, "Gold", "0");
        Effect<UIAddGold>(panel, "AddGold");
    }

    static UIStars Stars(GameObject parent)
    {
        var stars = Go("Stars", parent).AddComponent<UIStars>();
        // Three sprites, stars_1 to stars_3, and a single StarImage child to show them.
        stars.stars = Enumerable.Range(1, 3).Select(i => Art("stars_" + i)).ToArray();
        stars.starSprite = Img(stars.gameObject, "StarImage");
        return stars;
    }
    #endregion
}
