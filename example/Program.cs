// Starts the game-server stand-in and the panels, then reads one line at a time:
//   <object path>                    clicks that object's Button
//   <object path> <method> [argument] sends the method to the object, as SendMessage does
//   <object path> = <text>           types the text into that object's Text
// After each line it runs frames until nothing is pending and prints the screen.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

Scene.Start();
Scene.Recharge();
Scene.ShakeTree();
Scene.Shop(20);
Scene.Shop(21);
Scene.Shop(29);
Scene.Task();
Host.RunUntilIdle();
PrintScreen();

string line;
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    if (line.Length == 0 || line.StartsWith("#")) continue;
    Console.WriteLine("> " + line);
    try
    {
        Apply(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
    Host.RunUntilIdle();
    PrintScreen();
}
Scene.Server.Dispose();

static void Apply(string line)
{
    int typed = line.IndexOf(" = ");
    string[] words = line.Split(' ', 3);
    GameObject target = GameObject.Find(typed > 0 ? line.Substring(0, typed) : words[0]) ?? throw new Exception("no active object " + words[0]);
    if (typed > 0)
    {
        target.GetComponent<Text>().text = line.Substring(typed + 3);
    }
    else if (words.Length == 1)
    {
        target.GetComponent<Button>().onClick.Invoke();
    }
    else
    {
        object[] arguments = words.Length == 3 ? new object[] { int.TryParse(words[2], out int number) ? number : words[2] } : new object[0];
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            behaviour.GetType().GetMethod(words[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);
        }
    }
}

// Each active object's path with its text, sprite, size or animation.
static void PrintScreen()
{
    PlayerInfoData player = PlayerInfo.instance.playerData;
    Console.WriteLine("---- screen: diamonds " + player.playerDiamonds + ", golds " + player.playerGolds + ", spent " + VipDataList.GetInstance().CurExValue + ", VIP " + VipDataList.GetInstance().CurLv);
    foreach (GameObject root in Host.Roots) Print(root);
    Console.WriteLine();
}

static void Print(GameObject g)
{
    if (!g.activeSelf) return;
    string shown = string.Empty;
    Text text = g.GetComponent<Text>();
    Image image = g.GetComponent<Image>();
    SkeletonAnimation animation = g.GetComponent<SkeletonAnimation>();
    Vector2 size = ((RectTransform)g.transform).sizeDelta;
    if (text != null) shown += " \"" + text.text + "\"";
    if (image != null && image.sprite != null) shown += " [" + image.sprite.name + "]";
    if (animation != null && animation.AnimationName != null) shown += " (" + animation.AnimationName + ")";
    if (size.x != 0) shown += " " + size.x + "x" + size.y;
    Console.WriteLine(Host.PathOf(g) + shown);
    foreach (Transform child in g.transform) Print(child.gameObject);
}
