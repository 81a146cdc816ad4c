/*
 * Builds the stage picker and the shop, each with its own camera and a Back button that also
 * carries BackButton. The stage picker makes a scroll view with left and right buttons, two
 * waiting points and a page template of 25 stage cells. The shop shows gold and a video offer,
 * then builds two scroll views, for balls and hoops. Each scroll view has an item template under
 * an inactive holder and a toggle whose handler gets that toggle.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The stage picker and the shop.</summary>
public static partial class Scenes
{
    static void StageScene()
    {
        MainCamera();
        var ui = Go("UIStage").AddComponent<UIStage>();
        Btn(ui.gameObject, "Back", ui.OnTouchBackToHomeButton).gameObject.AddComponent<BackButton>();

        var view = Rect("StageScrollView", null, 1000, 600).gameObject.AddComponent<StageScrollView>();
        view.leftButton = Btn(view.gameObject, "Left", view.OnTouchLeftButton);
        view.rightButton = Btn(view.gameObject, "Right", view.OnTouchRightButton);
        view.stageHolder = Go("StageHolder", view.gameObject).transform;
        // The waiting points are 1500 to each side of the view's centre, beyond the 1000-wide
        // view's edges at plus and minus 500.
        view.leftWaitingPoint = Go("LeftWaitingPoint", view.gameObject, -1500, 0).transform;
        view.rightWaitingPoint = Go("RightWaitingPoint", view.gameObject, 1500, 0).transform;
        view.backgroundRect = Rect("Background", view.gameObject, 1000, 600);
        // The points rect starts at size 0 by 0.
        view.pointRect = Rect("Points", view.gameObject, 0, 0);

        var prefabs = Go("Prefabs", null, false);
        // The page template is 1000 by 600 like the view, with a grid layout and the item
        // component whose items list gets the cells.
        var page = Rect("StagePage", prefabs, 1000, 600).gameObject;
        page.AddComponent<GridLayoutGroup>();
        var item = page.AddComponent<StageScrollView_Item>();
        // Builds 25 cells. Each cell is one object carrying the image, text, button and item
        // component, with a child for its stars. The disableColor grey is 0.5 on each of red,
        // green and blue.
        for (int i = 0; i < 25; i++)
        {
            var cell = Img(page, "Stage", "stage_cell").gameObject.AddComponent<StageScrollView_Item_Item>();
            cell.stageBackground = cell.GetComponent<Image>();
            cell.stageText = cell.gameObject.AddComponent<TextMeshProUGUI>();
            cell.disableColor = new Color(0.5f, 0.5f, 0.5f);
            cell.stars = Stars(cell.gameObject);
            // The click is bound persistently to this cell's own OnTouchItem.
            cell.gameObject.AddComponent<Button>().onClick.AddPersistentListener(cell.OnTouchItem);
            item.items.Add(cell);
        }
        view.stageScrollViewItemPrefab = page;
    }

    static void InventoryScene()
    {
        MainCamera();
        var ui = Go("UIInventory").AddComponent<UIInventory>();
        var gold = Tmp(ui.gameObject, "Gold");
        // The Gold text carries two components, UIGold and UIGoldText, and both point at the same
        // text.
        ui.gold = gold.gameObject.AddComponent<UIGold>();
        ui.gold.goldText = gold;
        gold.gameObject.AddComponent<UIGoldText>().text = gold;
        ui.watchVideo = Btn(ui.gameObject, "WatchVideo", ui.OnTouchWatchVideoButton);
        ui.goldText = Tmp(ui.gameObject, "VideoBonus");
        Btn(ui.gameObject, "Back", ui.OnTouchBackToHome).gameObject.AddComponent<BackButton>();
        // A separate AddGold effect object whose text starts hidden.
        var addGold = Go("UIAddGold").AddComponent<UIAddGold>();
        addGold.text = Tmp(addGold.gameObject, "AddGoldText");
        addGold.text.gameObject.SetActive(false);

        var prefabs = Go("Prefabs", null, false);

        var balls = Rect("BallScrollView", null, 1000, 400).gameObject.AddComponent<BallScrollView>();
        balls.view = Go("BallView", balls.gameObject);
        balls.viewport = Rect("BallViewport", balls.view, 1000, 400);
        // The content starts 0 wide and 400 tall inside the 1000-by-400 viewport, with a grid
        // layout to arrange what is added to it.
        balls.content = Rect("BallContent", balls.viewport.gameObject, 0, 400);
        balls.content.gameObject.AddComponent<GridLayoutGroup>();
        var ballItem = Go("BallItem", prefabs).AddComponent<BallScrollView_Item>();
        // The ball's image also serves as the item's button.
        ballItem.ball = UIBall(ballItem.gameObject);
        ballItem.ball.gameObject.AddComponent<Button>().onClick.AddPersistentListener(ballItem.OnTouchItem);
        ballItem.gold = Price(ballItem.gameObject);
        ballItem.picker = Img(ballItem.gameObject, "Picked", "picker").gameObject;
        ballItem.picker.SetActive(false);
        balls.ballItemPrefab = ballItem.gameObject;
        // Tgl attaches OnToggle, with the toggle as its argument, before isOn is set here.
        Tgl(ui.gameObject, "Balls", balls.OnToggle).isOn = true;

        var hoops = Rect("HoopScrollView", null, 1000, 200).gameObject.AddComponent<HoopScrollView>();
        hoops.view = Go("HoopView", hoops.gameObject);
        hoops.viewport = Rect("HoopViewport", hoops.view, 1000, 200);
        hoops.content = Rect("HoopContent", hoops.viewport.gameObject, 0, 200);
        hoops.content.gameObject.AddComponent<GridLayoutGroup>();
        var hoopItem = Go("HoopItem", prefabs).AddComponent<HoopScrollView_Item>();
        hoopItem.hoopImage = Img(hoopItem.gameObject, "Hoop");
        hoopItem.hoopImage.gameObject.AddComponent<Button>().onClick.AddPersistentListener(hoopItem.OnTouchItem);
        hoopItem.gold = Price(hoopItem.gameObject);
        hoopItem.picker = Img(hoopItem.gameObject, "Picked", "picker").gameObject;
        hoopItem.picker.SetActive(false);
        hoops.hoopItemPrefab = hoopItem.gameObject;
        Tgl(ui.gameObject, "Hoops", hoops.OnToggle).isOn = true;
    }

    /// <summary>
    /// Adds UIGold to a Price text and looks that text up on the same object.
    /// </summary>
    static UIGold Price(GameObject item)
    {
        var price = Tmp(item, "Price").gameObject.AddComponent<UIGold>();
        price.goldText = price.GetComponent<TextMeshProUGUI>();
        return price;
    }
}
