// The engine's part, for the example and the tests: the game-server stand-in, the player's login,
// the scene and the prefabs (just the views each component looks up or binds), and each panel's
// Init as the activity list would call it.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;

public static class Scene
{
    /// <summary>
    /// The server this game talks to for the whole run; Start creates it at most once, and the
    /// caller disposes of it when input ends.
    /// </summary>
    public static GameServer Server;

    /// <summary>Once: the server stand-in, the login, the canvases and the bundles.</summary>
    public static void Start()
    {
        // A second Start changes nothing, so the server, the login, the canvases and the bundles
        // are never made or registered twice.
        if (Server != null) return;
        Server = new GameServer();
        // Every post builds its URL as PhpServerUrl plus the action path, so after this line every
        // request goes to this server.
        LinesDefine.PhpServerUrl = Server.Url;
        Login(1);
        // Show looks up the path PlayerInfoUI/PlayerInfoUICanvas, so these two objects must exist
        // before any panel is shown.
        new GameObject("PlayerInfoUICanvas").transform.SetParent(new GameObject("PlayerInfoUI").transform);
        // These two objects give a GameObject.Find on a canvas name something to parent to, as
        // SystemPopUpBox and VipShopMain do.
        new GameObject("CanvasMainMap");
        new GameObject("CanvasChoose");
        // Each prefab is registered under the name that AssetResources passes to
        // LoadFromFileAsync.
        Host.RegisterBundle("activity/ActivityRechargeSmallPanelPrefabs", PhoneForm());
        Host.RegisterBundle("activity/ShakeRewardPrefabs", ShakeRewardPopup());
        Host.RegisterBundle("common/PayChoose", PayChoosePanel());
        // The four activity backgrounds are bare objects that carry no components.
        foreach (string background in new[] { "ActivityPack20", "ActivityPack21", "ActivityPack29", "ActivityTask" })
            Host.RegisterBundle("activity/" + background, new GameObject(background));
    }

    /// <summary>The player's data as a login hands it over; a new id is a new player on the server.</summary>
    public static void Login(int playerID)
    {
        PlayerInfoData player = PlayerInfo.instance.playerData;
        player.playerID = playerID;
        player.playerDiamonds = 500;
        player.playerGolds = 1000;
        // Clearing the props keeps a new login from inheriting the previous player's items.
        player.playerItems.Clear();
        // The chained assignment sets both the free draws left and their maximum to 1.
        player.sweepstakeGivenumber = player.sweepstakeGivenumberMax = 1;
        player.sweepstakenumber = 12;
        // PrintScreen reports this value as "spent".
        VipDataList.GetInstance().CurExValue = 84;
    }

    public static ActivityRechargeSmallPanel Recharge()
    {
        // Every view is bound while the root is inactive, and only then does Show activate it.
        GameObject root = Root("ActivityRecharge");
        ActivityRechargeSmallPanel panel = root.AddComponent<ActivityRechargeSmallPanel>();
        panel.TipsImage = View<Image>("Tips", root);
        Button submit = ButtonView("Go", root, panel.MeetRequirements);
        panel.BtnImage = submit.image;
        panel.btnText = View<Text>("Text", submit.gameObject);
        panel.btnText.text = "submit your number";
        panel.btnText1 = View<Text>("Submitted", submit.gameObject);
        panel.btnText1.text = "submitted";
        panel.btnText1.gameObject.SetActive(false);
        panel.ButtonAnimator = View<SkeletonAnimation>("ButtonAnimator", submit.gameObject);
        // The panel's Button field holds the Recharge button's Image, not the Button itself.
        panel.Button = ButtonView("Recharge", root, panel.GoToRecharge).image;
        panel.Accumulated = Node("Accumulated", root);
        panel.Progress = View<Image>("Progress", panel.Accumulated);
        panel.Money = View<Text>("Money", panel.Accumulated);
        panel.AccumulatedYes = Node("AccumulatedYes", root);
        panel.AccumulatedYes.SetActive(false);
        GameObject redDot = RedDot(root);
        // The red dot is visible only while the panel reports state 1; any other state hides it.
        panel.RedTagEventCallback = state => redDot.SetActive(state == 1);
        Show(root);
        // The activity data's own comment marks 2 as finished, so an Activity_IsFinish of 1 starts
        // the activity as not finished.
        panel.Init(new ActivityRechargeData { Activity_ImageFileName = "ActivityRecharge", Activity_IsFinish = 1 });
        return panel;
    }

    public static ActivityShakeTreeSmallPanel ShakeTree()
    {
        GameObject root = Root("ActivityShakeTree");
        ActivityShakeTreeSmallPanel panel = root.AddComponent<ActivityShakeTreeSmallPanel>();
        panel.bg = View<Image>("BG", root);
        panel.numberimage = View<Image>("Number", root);
        panel.numberimage2 = View<Image>("Number2", root);
        panel.FreeNumText = View<Text>("FreeNum", root);
        panel.ColdDownTime = Node("ColdDownTime", root);
        panel.FreeDescribeText = View<Text>("FreeDescribe", root);
        panel.FreeDescribeText.text = "no draws left today";
        // Both the free button and the paid button run the same ShakeTreeCallBack.
        panel.Freebtn = ButtonView("Free", root, panel.ShakeTreeCallBack);
        panel.Changebtn = ButtonView("Change", root, panel.ShakeTreeCallBack);
        panel.btnText = View<Text>("Text", panel.Changebtn.gameObject);
        panel.btnText.text = "50 diamonds";
        // Passing null gives this button no listener at all.
        panel.DisEnablebtn = ButtonView("Disabled", root, null);
        panel.skeleanimationTree = View<SkeletonAnimation>("Tree", root);
        panel.skeleanimationEffect = View<SkeletonAnimation>("Effect", root);
        Show(root);
        panel.Init(new ActivityShakeTreeData { Activity_ImageFileName = "ActivityShakeTree" });
        return panel;
    }

    /// <summary>An activity pack's page; its click buys the pack, as the activity list does.</summary>
    public static ActivityShopSmallPanel Shop(int itemID)
    {
        // The item ID goes into the root's name, so Shop(20), Shop(21) and Shop(29) give three
        // separate pages named ActivityShop20, ActivityShop21 and ActivityShop29.
        GameObject root = Root("ActivityShop" + itemID);
        ActivityShopSmallPanel panel = root.AddComponent<ActivityShopSmallPanel>();
        View<Image>("BG", root);
        panel.btn = ButtonView("Buy", root, null);
        panel.Shop21 = Node("Shop21", root);
        panel.Shop21.SetActive(false);
        panel.Shop29 = Node("Shop29", root);
        panel.Shop29.SetActive(false);
        Show(root);
        // The pack is bought one at a time, at its Item_SpendData.Value.
        panel.ActivityCallback = shop => ShopDataList.GetInstance().BuyCallBack(shop.activityShopData, 1, shop.activityShopData.Item_SpendData.Value);
        // The cast throws unless itemID names an ActivityShopData entry.
        panel.Init(new ActivityShop { activityShopData = (ActivityShopData)ShopDataList.GetInstance().GetShopdata(itemID) });
        return panel;
    }

    public static ActivityTaskSmallPanel Task()
    {
        GameObject root = Root("ActivityTask");
        ActivityTaskSmallPanel panel = root.AddComponent<ActivityTaskSmallPanel>();
        View<Image>("BGImage", root);
        TaskRow<TaskFristItem>("FirstTask", root);
        UIGridPanel grid = View<UIGridPanel>("Grid", root);
        // The grid's row template is a task row built under the grid itself; AddElementHeight
        // instantiates copies of it.
        grid.ElementPrefab = TaskRow<TaskItem>("TaskRow", grid.gameObject).gameObject;
        // The template stays hidden so that it never shows as a row; each copy's visibility comes
        // from AddElementHeight's isShow argument.
        grid.ElementPrefab.SetActive(false);
        GameObject redDot = RedDot(root);
        panel.RedTagEventCallback = state => redDot.SetActive(state == 1);
        Show(root);
        panel.Init(new ActivityTaskData { Activity_ImageFileName = "ActivityTask" });
        return panel;
    }

    /// <summary>
    /// Like every prefab, this form is built inactive and is never shown; it is only registered as
    /// a bundle.
    /// </summary>
    static GameObject PhoneForm()
    {
        GameObject root = Root("ActivityRechargeSmallPanelPrefabs");
        ActivityRechargeSmallPanelPrefabs form = root.AddComponent<ActivityRechargeSmallPanelPrefabs>();
        form.Photo1 = View<Text>("Photo1", root);
        form.Photo2 = View<Text>("Photo2", root);
        form.Tips = View<Text>("Tips", root);
        ButtonView("Submit", root, form.Submit);
        ButtonView("Close", root, form.DestiryThis);
        return root;
    }

    /// <summary>
    /// The popup holds the two texts that InitData fills, for example "x3" and the reward amount.
    /// </summary>
    static GameObject ShakeRewardPopup()
    {
        GameObject root = Root("ShakeRewardPrefabs");
        ShakeReward popup = root.AddComponent<ShakeReward>();
        popup.MultipleText = View<Text>("Multiple", root);
        popup.RewardText = View<Text>("Reward", root);
        return root;
    }

    static GameObject PayChoosePanel()
    {
        GameObject root = Root("PayChoose");
        PayChoose panel = root.AddComponent<PayChoose>();
        // Both channel buttons get no listener here; PayChoose.Awake adds Choose(0) and Choose(1),
        // which needs these fields bound first.
        panel.Channel0 = ButtonView("Channel0", root, null);
        panel.Channel1 = ButtonView("Channel1", root, null);
        return root;
    }

    /// <summary>
    /// The new() constraint is needed because View&lt;T&gt; requires it.
    /// </summary>
    static T TaskRow<T>(string name, GameObject parent) where T : TaskItem, new()
    {
        T item = View<T>(name, parent);
        item.TaskText = View<Text>("Task", item.gameObject);
        item.StateText = View<Text>("State", item.gameObject);
        item.btn = ButtonView("Claim", item.gameObject, null);
        return item;
    }

    static GameObject RedDot(GameObject parent)
    {
        // The red dot starts hidden, and the panel's RedTagEventCallback shows it.
        GameObject redDot = Node("RedDot", parent);
        redDot.SetActive(false);
        return redDot;
    }

    // Built inactive, so that Awake runs once the fields are bound, as a loaded scene does.
    static GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    static void Show(GameObject root)
    {
        // GameObject.Find only finds active objects, so Start must already have made the canvas.
        root.transform.SetParent(GameObject.Find("PlayerInfoUI/PlayerInfoUICanvas").transform);
        root.SetActive(true);
    }

    static GameObject Node(string name, GameObject parent)
    {
        GameObject node = new GameObject(name);
        node.transform.SetParent(parent.transform);
        return node;
    }

    /// <summary>
    /// View makes a child object named name and adds one new T to it.
    /// </summary>
    static T View<T>(string name, GameObject parent) where T : Component, new() => Node(name, parent).AddComponent<T>();

    static Button ButtonView(string name, GameObject parent, UnityAction click)
    {
        Button button = View<Button>(name, parent);
        // This puts an Image on every button's object.
        button.gameObject.AddComponent<Image>();
        // With a null click the button gets no listener, and its owner wires it instead.
        if (click != null) button.onClick.AddListener(click);
        return button;
    }
}
