/*
 * Checks the data classes without any scene. Each sync record type is written as a save string and
 * parsed back. Lookups in the VIP, monthly card, store and shop tables are checked against the
 * values those tables are expected to hold. All tables are reached through GetInstance, so a test
 * sets any state it reads before reading it.
 */
using System.Linq;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;
using Xunit;
using SyncType = SynchronousData.SynchronousDataType;

public class DataTests
{
    [Fact]
    public void EachRecordTypeIsSavedInReadOrderAndReadBack()
    {
        (SyncType type, string[] values)[] records =
        {
            (SyncType.SynchronousDataTypeLevel, new[] { "7", "1200", "3", "1", "5", "300", "20", "10", "2026-12-13 10:00:00" }),
            (SyncType.SynchronousDataTypeUseItem, new[] { "12", "2", "2026-12-13 10:01:00" }),
            (SyncType.SynchronousDataTypePassGuide, new[] { "1", "4", "2026-12-13 10:02:00" }),
            (SyncType.SynchronousDataTypeCopyLevel, new[] { "3", "9", "2026-12-13 10:03:00" }),
        };
        foreach ((SyncType type, string[] values) in records)
        {
            string saved = new SynchronousData(1, type, values).GetSaveString();
            // The save string is the type's number, an ampersand, then the values joined by bars
            // in the order given.
            Assert.Equal((int)type + "&" + string.Join("|", values), saved);
            // Parsing the string must rebuild the same record, so saving the parsed record again
            // gives identical text.
            SynchronousData read = new SynchronousData(2, saved);
            Assert.Equal((int)type, read.CommandID);
            Assert.Equal(saved, read.GetSaveString());
        }
        // The values after the ampersand are expected to land as score 1200 (second), stars 3
        // (third), energy 5 (fifth) and reward 10 (eighth).
        SynchronousDataCellLevel level = (SynchronousDataCellLevel)new SynchronousData(3, "10003&7|1200|3|1|5|300|20|10|t").data;
        Assert.Equal(new[] { 1200, 3, 5, 10 }, new[] { level.levelScore, level.levelStar, level.energyNum, level.rewardVirus });
    }

    [Fact]
    public void VipLevelsComeFromTheTableAndSpendRaisesTheLevel()
    {
        VipDataList vip = VipDataList.GetInstance();
        Assert.Equal(new[] { 6, 30, 98, 168, 328 }, vip.VipList.Select(v => v.ExMaxValue));
        VipData first = vip.GetVipDataByLevel(1);
        Assert.Equal(new[] { 1, 2 }, first.RewardID);
        Assert.Equal(new[] { 500, 10 }, first.RewardCount);
        Assert.Equal(SpendType.Type_Money, first.SpendData.Types);
        // There are only five rows, so level 6 gives null.
        Assert.Null(vip.GetVipDataByLevel(6));

        // These values are set first so that the steps below start from level 0, whatever an
        // earlier test left.
        vip.CurLv = 0;
        vip.CurExValue = 5;
        Assert.Equal(0, vip.CurLv);
        vip.CurExValue = 6;
        Assert.Equal(1, vip.CurLv);
        // Each assignment is expected to raise the level by one at most. From level 1, an amount
        // of 1000 passes every threshold yet gives level 2.
        vip.CurExValue = 1000;
        Assert.Equal(2, vip.CurLv);
    }

    [Fact]
    public void MonthlyCardsAreReadAndThePlayersCardsAddedAndUpdated()
    {
        VipDataList vip = VipDataList.GetInstance();
        MonthlyData premium = vip.GetMonthlyConfigByID(1002);
        Assert.Equal(new[] { 30, 980, 30, 98 }, new[] { premium.Item_WelfareEveryDay, premium.Item_WelfareBuy, premium.Item_DurationDay, premium.Item_Price });
        Assert.Equal("com.welrotro.card2", premium.Item_AppleID);
        Assert.Null(vip.GetMonthlyConfigByID(3));

        MyMonthlyData card = vip.AddMyMonthlyDataByID(1001, 30);
        // Adding a card the player already holds returns the same entry, with its remaining time
        // set to the new value (29 here), instead of a second entry.
        Assert.Same(card, vip.AddMyMonthlyDataByID(1001, 29));
        Assert.Equal(29, vip.GetMyMonthlyDataByID(1001).RemainTime);
        Assert.Single(vip.MyMonthlyDataList, c => c.Item_ID == 1001);
        Assert.Null(vip.GetMyMonthlyDataByID(1002));
    }

    [Fact]
    public void StoreRowsAreFoundById()
    {
        StoreData store = StoreDataList.GetInstance().GetStoreData(2);
        Assert.Equal("com.welrotro.diamond300", store.AppKey);
        Assert.Equal(new[] { 30, 3, 330 }, new[] { store.Rmb, store.SaleValue, store.Diamond });
        // An id with no row gives null rather than an exception.
        Assert.Null(StoreDataList.GetInstance().GetStoreData(9));
    }

    [Fact]
    public void ShopItemsAndPacksAreReadAndLookedUp()
    {
        ShopDataList shop = ShopDataList.GetInstance();
        // Item 20 is a pack, so its row is read as an ActivityShopData that also carries image,
        // line and icon file names.
        ActivityShopData pack = Assert.IsType<ActivityShopData>(shop.GetShopdata(20));
        Assert.Equal(new[] { "ActivityPack20", "Line20", "Icon20" }, new[] { pack.Item_ImageFileName, pack.Item_LineFileName, pack.Item_IconFileName });
        Assert.Equal(new[] { 2, 1 }, pack.Item_PropID);
        Assert.Equal(new[] { 60, 1000 }, pack.Item_PropCount);
        Assert.Equal((SpendType.Type_Money, 6), (pack.Item_SpendData.Types, pack.Item_SpendData.Value));
        Assert.Equal((SpendType.Type_Diamond, 100), (shop.GetShopdata(3).Item_SpendData.Types, shop.GetShopdata(3).Item_SpendData.Value));
        Assert.Equal((SpendType.Type_Gold, 500), (shop.GetShopdata(4).Item_SpendData.Types, shop.GetShopdata(4).Item_SpendData.Value));
        Assert.Null(shop.GetShopdata(999));

        // Prop 12 is sold for diamonds by item 8, but by no activity pack.
        Assert.Equal(8, shop.GetShopdataByTypeAndPropID(ShopType.Type_Diamond, 12).Item_Id);
        Assert.Null(shop.GetShopdataByTypeAndPropID(ShopType.Type_Activity, 12));
        Assert.Equal(4, shop.GetShopdataByPropID(5).Item_Id);
        // Exactly the three activity packs are expected, in this order.
        Assert.Equal(new[] { 20, 21, 29 }, shop.GetShopdataByType(ShopType.Type_Activity).Select(d => d.Item_Id));
    }
}
