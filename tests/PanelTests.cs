/*
 * Drives the activity panels the way a player would. A panel is opened through Scene, and
 * Host.RunUntilIdle runs frames until coroutines, requests and animations settle. Results are then
 * read from the panel's children, the shared prompt and PlayerInfo's data. Requests go to the
 * in-memory GameServer, which gives each new player id offer status 1 and the same four tasks, so
 * the expected values follow from its answers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using Xunit;

public class PanelTests : GameTest
{
    readonly PlayerInfoData player = PlayerInfo.instance.playerData;

    /// <summary>
    /// This reads activeSelf, not activeInHierarchy, so a child counts as shown even under a hidden
    /// parent; a missing child throws.
    /// </summary>
    static bool Shown(Component panel, string child) => panel.transform.FindChild(child).gameObject.activeSelf;

    [Fact]
    public void RechargeOfferShowsProgressAndAsksAgainWhenTheShopCloses()
    {
        ActivityRechargeSmallPanel panel = Scene.Recharge();
        Host.RunUntilIdle();
        Assert.Equal("84/168", panel.Money.text);
        Assert.Equal(385, ((RectTransform)panel.Progress.transform).sizeDelta.x);
        Assert.False(panel.AccumulatedYes.activeSelf);

        panel.GoToRecharge();
        GameObject shop = GameObject.Find("PlayerInfoUICanvas/VipShopMain");
        Assert.NotNull(shop.transform.FindChild("Item2"));
        Assert.Null(shop.transform.FindChild("Item20"));
        // The amount is raised while the shop is still open, so the checks after Close show that
        // closing the shop makes the panel read the amount again.
        VipDataList.GetInstance().CurExValue = 168;
        Click(shop.transform.FindChild("Close"));
        Assert.Null(GameObject.Find("VipShopMain"));
        Assert.True(panel.AccumulatedYes.activeSelf);
        Assert.False(panel.Accumulated.activeSelf);
    }

    [Fact]
    public void PhoneFormChecksLengthThenTheServerDecides()
    {
        VipDataList.GetInstance().CurExValue = 168;
        ActivityRechargeSmallPanel panel = Scene.Recharge();
        Host.RunUntilIdle();
        Assert.False(Shown(panel, "RedDot"));
        panel.MeetRequirements();
        Host.RunUntilIdle();
        ActivityRechargeSmallPanelPrefabs form = GameObject.Find("PlayerInfoUICanvas/ActivityRechargeSmallPanelPrefabs(Clone)").GetComponent<ActivityRechargeSmallPanelPrefabs>();

        // A 10-digit first number is refused on the client: the tip is set at once, with no frame
        // run and no request sent.
        form.Photo1.text = "1380000000";
        form.Photo2.text = "13800000000";
        form.Submit();
        Assert.Equal("<color=#f12103>请输入11位数字</color>", form.Tips.text);

        // Both numbers are 11 digits but differ, so the server refuses. The prompt shows the
        // client's own text rather than the server's message, and both fields are emptied.
        form.Photo1.text = "13800000001";
        form.Submit();
        Host.RunUntilIdle();
        Assert.Equal("输入错误，请输入正确的手机号码", Prompt());
        Assert.Equal((null, null), (form.Photo1.text, form.Photo2.text));

        // Equal numbers make the server set this player's status to 2, so the form closes and the
        // panel switches to its submitted look.
        form.Photo1.text = form.Photo2.text = "13800000000";
        form.Submit();
        Host.RunUntilIdle();
        Assert.Null(GameObject.Find("ActivityRechargeSmallPanelPrefabs(Clone)"));
        Assert.Equal("您已经成功提交,请静候佳音", Prompt());
        Assert.True(panel.btnText1.gameObject.activeSelf);
        Assert.True(Shown(panel, "RedDot"));

        GameObject.Find("SystemPopUpBox").GetComponent<Text>().text = null;
        // With status 2, the panel only repeats the prompt and opens no form.
        panel.MeetRequirements();
        Host.RunUntilIdle();
        Assert.Equal("您已经成功提交,请静候佳音", Prompt());
        Assert.Null(GameObject.Find("ActivityRechargeSmallPanelPrefabs(Clone)"));

        ActivityRechargeSmallPanel reopened = Scene.Recharge();
        Host.RunUntilIdle();
        Assert.Equal(2, reopened.typle);
        Assert.True(reopened.btnText1.gameObject.activeSelf);
        Assert.True(Shown(reopened, "RedDot"));

        // The using block disposes the server at once, leaving the url pointing at a closed
        // listener. Reck's request therefore fails, and typle goes back to 1.
        using (GameServer closed = new GameServer()) LinesDefine.PhpServerUrl = closed.Url;
        reopened.Reck();
        Host.RunUntilIdle();
        Assert.Equal(1, reopened.typle);
    }

    [Fact]
    public void FormClosedAndOpenedAgainIsLoadedAgain()
    {
        ActivityRechargeSmallPanel panel = Scene.Recharge();
        Host.RunUntilIdle();
        // This runs twice, to show that a second open after the first form was destroyed loads a
        // new copy.
        for (int i = 0; i < 2; i++)
        {
            panel.MeetRequirements();
            Host.RunUntilIdle();
            Click(GameObject.Find("ActivityRechargeSmallPanelPrefabs(Clone)").transform.FindChild("Close"));
            Assert.Null(GameObject.Find("ActivityRechargeSmallPanelPrefabs(Clone)"));
        }
    }

    [Fact]
    public void PrizeTreeDrawsFreeThenPaidThenRefuses()
    {
        ActivityShakeTreeSmallPanel tree = Scene.ShakeTree();
        Assert.Equal("1/1", tree.FreeNumText.text);
        Assert.Equal(("Texture/Sweepstake/Catsmall/1", "Texture/Sweepstake/Catsmall/2"), (tree.numberimage.sprite.name, tree.numberimage2.sprite.name));

        NetLoading.GetInstance().ShowLoading();
        // The callback is called directly with a refusal: the server's message becomes the prompt,
        // and the free draw is not used up.
        tree.ShakeByPhpCallBack(true, "{\"status\":0,\"info\":{\"message\":\"refused\"}}", tree.ShakeTreeSuccessByFree);
        Assert.Equal(("refused", 1, "shu_stop"), (Prompt(), player.sweepstakeGivenumber, tree.skeleanimationTree.AnimationName));
        Assert.Null(GameObject.Find("NetLoading"));

        Click(tree.Freebtn);
        Assert.Equal((0, 12), (player.sweepstakeGivenumber, player.sweepstakenumber));
        Assert.True(tree.Changebtn.gameObject.activeSelf);
        Assert.Equal("shu_stop", tree.skeleanimationTree.AnimationName);
        ShakeReward popup = GameObject.Find("PlayerInfoUI/PlayerInfoUICanvas/ShakeRewardPrefabs(Clone)").GetComponent<ShakeReward>();
        // The server's reward is 100 times the multiple, so a reward of 300 trims to 3 and the
        // multiple reads x3.
        Assert.Equal("x" + popup.RewardText.text.TrimEnd('0'), popup.MultipleText.text);

        Click(tree.Changebtn);
        Assert.Equal(11, player.sweepstakenumber);
        Assert.Equal(2, GameObject.Find("PlayerInfoUICanvas").transform.Cast<Transform>().Count(t => t.gameObject.name == "ShakeRewardPrefabs(Clone)"));

        NetLoading.GetInstance().ShowLoading();
        // A direct success with empty data still uses a draw (11 to 10) but opens no new popup.
        tree.ShakeByPhpCallBack(true, "{\"status\":1,\"data\":{}}", tree.ShakeTreeSuccessByExchange);
        Host.RunUntilIdle();
        Assert.Equal((10, "shu_stop"), (player.sweepstakenumber, tree.skeleanimationTree.AnimationName));
        Assert.Null(GameObject.Find("NetLoading"));
        Assert.Equal(2, GameObject.Find("PlayerInfoUICanvas").transform.Cast<Transform>().Count(t => t.gameObject.name == "ShakeRewardPrefabs(Clone)"));

        // 49 diamonds are too few for a paid draw. Later, with enough diamonds, a remaining count
        // of 0 is refused.
        player.playerDiamonds = 49;
        Click(tree.Changebtn);
        Assert.Equal("钻石不足请及时充值", Prompt());
        player.playerDiamonds = 500;
        player.sweepstakenumber = 0;
        Click(tree.Changebtn);
        Assert.Equal("本日兑换次数已用光", Prompt());
        tree.Init(tree.data);
        Assert.True(tree.DisEnablebtn.gameObject.activeSelf);
        Assert.True(tree.FreeDescribeText.gameObject.activeSelf);
    }

    [Fact]
    public void ShopItemShowsItsBackgroundOnceLoadedAndHandsOnTheClick()
    {
        ActivityShopSmallPanel pack21 = Scene.Shop(21);
        ActivityShopSmallPanel pack29 = Scene.Shop(29);
        ActivityShopSmallPanel pack20 = Scene.Shop(20);
        // The background comes from an asset bundle that finishes loading only on a later frame,
        // so it stays hidden until frames run.
        Assert.False(Shown(pack21, "BG"));
        Host.RunUntilIdle();
        Assert.True(Shown(pack21, "BG"));
        Assert.Equal("ActivityBg/ActivityPack21", pack21.transform.FindChild("BG").GetComponent<Image>().sprite.name);
        Assert.Equal((true, false), (Shown(pack21, "Shop21"), Shown(pack21, "Shop29")));
        Assert.Equal((false, true), (Shown(pack29, "Shop21"), Shown(pack29, "Shop29")));
        Assert.Equal((false, false), (Shown(pack20, "Shop21"), Shown(pack20, "Shop29")));
        Scene.Shop(21);
        Assert.Null(GameObject.Find("NetLoading"));

        ActivityShop handed = null;
        pack21.ActivityCallback = shop => handed = shop;
        Click(pack21.btn);
        Assert.Same(pack21.data, handed);
    }

    [Fact]
    public void TaskListClaimsGiveTheRewardAndUpdateTheRedDot()
    {
        ActivityTaskSmallPanel panel = Scene.Task();
        Host.RunUntilIdle();
        // Task 100, first in the server's list, goes to FirstTask; the grid holds the other tasks
        // in the server's order.
        Assert.Equal(100, panel.transform.FindChild("FirstTask").GetComponent<TaskFristItem>().data.taskID);
        TaskItem[] rows = panel.transform.FindChild("Grid").Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<TaskItem>()).ToArray();
        Assert.Equal(new[] { 1, 2, 0 }, rows.Select(r => r.data.taskID));

        // Task 2 has CurStart 1, so it cannot be claimed: gold stays at 1000 and the row reads
        // unfinished.
        Click(rows[1].btn);
        Assert.Equal(1000, player.playerGolds);
        Assert.Equal("unfinished", rows[1].StateText.text);

        // Task 1 has CurStart 2 and gives prop 1 x200, so gold goes from 1000 to 1200 and the
        // server sets it to 3. Tasks 100 and 0 are still claimable, so the red dot stays.
        Click(rows[0].btn);
        Assert.Equal((1200f, "claimed", 3), (player.playerGolds, rows[0].StateText.text, rows[0].data.CurStart));
        Assert.Equal("prop 1 x200", GameObject.Find("CanvasMainMap/AwardPanel/Award0").GetComponent<Text>().text);
        Assert.True(Shown(panel, "RedDot"));

        // The second click gives nothing more, because task 100 is already at CurStart 3.
        Click(panel.transform.FindChild("FirstTask/Claim"));
        Click(panel.transform.FindChild("FirstTask/Claim"));
        Click(rows[2].btn);
        // Task 0 gives prop 12 x3. With no task left at CurStart 2, the red dot goes off.
        Assert.Equal((550f, 3), (player.playerDiamonds, player.playerItems[12]));
        Assert.False(Shown(panel, "RedDot"));

        panel.Init(panel.data);
        Host.RunUntilIdle();
        // No frames run after this click, so the coroutine it starts is still pending, and it is
        // the only one.
        panel.transform.FindChild("FirstTask/Claim").GetComponent<Button>().onClick.Invoke();
        Assert.Single(Host.coroutines);
    }
}
