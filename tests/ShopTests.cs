/*
 * Tests that drive shop purchases through BuyCallBack and BuyShopSuccess and check the player's
 * balances, items, VIP spend, prompts and shown panels. Diamond and gold purchases settle only
 * after Host.RunUntilIdle, while real-money purchases settle as soon as billing answers. The tests
 * assume a start of 500 diamonds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;
using Xunit;

public class ShopTests : GameTest
{
    readonly ShopDataList shop = ShopDataList.GetInstance();
    readonly PlayerInfoData player = PlayerInfo.instance.playerData;

    [Fact]
    public void DiamondPurchaseGoesThroughTheServerThenTakesThePriceAndGivesTheProps()
    {
        ShopData gold = shop.GetShopdata(3);
        ShopData bought = null;
        shop.successEventCallBack += data => bought = data;
        shop.BuyCallBack(gold, 1, 100);
        // The balance is still untouched here because the deduction waits for the server round
        // trip.
        Assert.Equal(500, player.playerDiamonds);
        Host.RunUntilIdle();
        // The 100 diamonds are taken, so 500 becomes 400, and 2000 golds are given.
        Assert.Equal((400f, 2000f), (player.playerDiamonds, player.playerGolds));
        Assert.Same(gold, bought);
        Assert.Equal("购买成功", Prompt());

        bought = null;
        // Clearing the delegate drops the success handler, so bought must stay null below.
        shop.ClearBuyDelegate();
        shop.BuyCallBack(shop.GetShopdata(4), 2, 1000);
        Host.RunUntilIdle();
        // The third argument is the whole price rather than a unit price, so 2000 minus 1000
        // leaves 1000 golds.
        Assert.Equal(1000, player.playerGolds);
        Assert.Equal(10, player.playerItems[5]);
        Assert.Null(bought);
    }

    [Fact]
    public void TooFewDiamondsOrGoldsOnlyPrompts()
    {
        player.playerDiamonds = 10;
        shop.BuyCallBack(shop.GetShopdata(3), 1, 100);
        Host.RunUntilIdle();
        Assert.Equal("钻石不足", Prompt());
        player.playerGolds = 0;
        shop.BuyCallBack(shop.GetShopdata(4), 1, 500);
        Host.RunUntilIdle();
        Assert.Equal("金币不足", Prompt());
        // A refused purchase leaves both balances as they were set above.
        Assert.Equal((10f, 0f), (player.playerDiamonds, player.playerGolds));
    }

    [Fact]
    public void LastAllowedPurchaseHidesTheItemShowsItsNextAndSwitchesSameNameItems()
    {
        ShopData first = shop.GetShopdata(5);
        // Item 7 starts hidden (2) and appears only after item 5 sells out.
        Assert.Equal(2, shop.GetShopdata(7).Item_IsShow);
        // BuyShopSuccess applies the purchase at once, without the server step.
        shop.BuyShopSuccess(first, 1, 50);
        Assert.Equal((0, 2), (first.Item_Purchase, first.Item_IsShow));
        Assert.Equal(1, shop.GetShopdata(6).Item_IsShow);
        Assert.Equal(1, shop.GetShopdata(7).Item_IsShow);
        // 500 minus the 50 price gives 450.
        Assert.Equal(450, player.playerDiamonds);
    }

    [Fact]
    public void MoneyPurchaseGivesNothingUnpaidAndPropsAndVipSpendWhenPaid()
    {
        VipDataList vip = VipDataList.GetInstance();
        ShopData diamonds = shop.GetShopdata(2);
        vip.CurLv = 0;
        vip.CurExValue = 0;
        shop.BuyCallBack(diamonds, 1, 30);
        // An unpaid answer still reaches billing on channel 0 but grants nothing.
        Assert.Equal(0, NativeManager.Instance.lastChannel);
        Assert.Equal((500f, 0f), (player.playerDiamonds, vip.CurExValue));

        NativeManager.Instance.answerPaid = true;
        LinesDefine.IsPayChoose = 1;
        shop.BuyCallBack(diamonds, 1, 30);
        Assert.Equal(1, NativeManager.Instance.lastChannel);
        // The paid answer adds 300 diamonds, and the 30 spent lifts VIP experience enough to reach
        // level 1.
        Assert.Equal((800f, 30f, 1), (player.playerDiamonds, vip.CurExValue, vip.CurLv));
    }

    [Fact]
    public void PayChoicePanelHandsThePickedChannelToBilling()
    {
        LinesDefine.IsPayChoose = 2;
        NativeManager.Instance.lastChannel = -1;
        shop.BuyCallBack(shop.GetShopdata(1), 1, 6);
        Host.RunUntilIdle();
        GameObject panel = GameObject.Find("PlayerInfoUICanvas/PayChoose(Clone)");
        // No channel is billed until one is clicked on the panel.
        Assert.Equal(-1, NativeManager.Instance.lastChannel);
        Click(panel.transform.FindChild("Channel1"));
        Assert.Equal(1, NativeManager.Instance.lastChannel);
        Assert.Null(GameObject.Find("PayChoose(Clone)"));
        // Diamonds stay at 500 because this test never marks the payment as paid.
        Assert.Equal(500, player.playerDiamonds);
    }

    [Fact]
    public void CheatBuildBuysThroughItsOwnRequests()
    {
        LinesDefine.IsCheatVersion = true;
        VipDataList.GetInstance().CurExValue = 0;
        shop.BuyCallBack(shop.GetShopdata(30), 1, 30);
        shop.BuyCallBack(shop.GetShopdata(8), 1, 20);
        shop.BuyCallBack(shop.GetShopdata(1001), 1, 30);
        shop.BuyCallBack(shop.GetShopdata(21), 1, 12);
        Host.RunUntilIdle();
        Assert.Equal(2, shop.GetShopdata(30).Item_IsShow);
        Assert.Equal((1, 1, 10), (player.playerItems[9], player.playerItems[12], player.playerItems[5]));
        // The 20 price is taken, and 300 and 120 diamonds are granted.
        Assert.Equal(500 - 20 + 300 + 120, player.playerDiamonds);
        Assert.Equal(30, VipDataList.GetInstance().CurExValue);
        Transform award = GameObject.Find("CanvasChoose/AwardPanel").transform;
        Assert.Equal(new[] { "prop 2 x120", "prop 5 x10" }, award.Cast<Transform>().Select(t => t.GetComponent<Text>().text));
    }
}
