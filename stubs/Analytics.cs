// Stand-in for the analytics SDK: each event goes to Debug.Log; nothing is sent.
using UnityEngine;

public class TalkDataManager
{
    public const int ShowActivityPage = 1;
    static readonly TalkDataManager instance = new TalkDataManager();

    public static TalkDataManager getInstance() => instance;
    public void EventWithLevel(string eventName) => Debug.Log("event " + eventName);
    public void BuyItem(int itemID, int count, string source, string time) => Debug.Log("buy item " + itemID + " x" + count + " " + source + " " + time);
    public void TalkData(string name, int page, int count) => Debug.Log("show " + name + " page " + page + " x" + count);
}
