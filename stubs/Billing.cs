// Stand-in for the billing SDK: no store is reached. Every payment answers unpaid; only a test's
// own call (answerPaid, internal to the tests) makes it answer paid.
using UnityEngine;

public class GameUser { }

public class GameProduct
{
    public string productId, productKey, name, description, extra, appleID;
    public long price;

    public GameProduct(string productId, string productKey, string name, string description, long price, string extra, string appleID)
    {
        this.productId = productId;
        this.productKey = productKey;
        this.name = name;
        this.description = description;
        this.price = price;
        this.extra = extra;
        this.appleID = appleID;
    }
}

public class NativeManager
{
    public delegate void PayCallBack(bool isSuccess);

    public static NativeManager Instance { get; } = new NativeManager();
    internal bool answerPaid;
    internal int lastChannel = -1;

    public void Pay(GameUser user, GameProduct product, PayCallBack callBack, int channel)
    {
        lastChannel = channel;
        Debug.Log("pay " + product.name + " " + product.price + " on channel " + channel + (answerPaid ? ": paid" : ": unpaid"));
        callBack(answerPaid);
    }
}
