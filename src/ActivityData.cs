using WelroTro.Data.Shop;

// What the activity list hands each panel.
public class ActivityRechargeData
{
	public string Activity_ImageFileName;
	public int Activity_IsFinish;//2 已完成
}

public class ActivityShakeTreeData
{
	public string Activity_ImageFileName;
}

public class ActivityTaskData
{
	public string Activity_ImageFileName;
}

/// <summary>
/// Wraps the shop row behind one activity pack panel.
/// </summary>
public class ActivityShop
{
	public ActivityShopData activityShopData;
}
