// Stand-in for the game's PHP server: an HTTP server on 127.0.0.1 at a free port that answers the
// actions this project posts to, keeping each player's state in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

public class GameServer : IDisposable
{
    public class PlayerTask
    {
        public int taskID { get; set; }
        public int CurStart { get; set; }
        public int rewardID { get; set; }
        public int rewardNum { get; set; }
    }

    class Player
    {
        public int offerStatus = 1;
        public readonly List<string> purchases = new List<string>();
        public readonly List<PlayerTask> tasks = new List<PlayerTask>
        {
            new PlayerTask { taskID = 100, CurStart = 2, rewardID = 2, rewardNum = 50 },
            new PlayerTask { taskID = 1, CurStart = 2, rewardID = 1, rewardNum = 200 },
            new PlayerTask { taskID = 2, CurStart = 1, rewardID = 5, rewardNum = 1 },
            new PlayerTask { taskID = 0, CurStart = 2, rewardID = 12, rewardNum = 3 },
        };
    }

    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
    readonly Random random = new Random();
    public readonly string Url;

    public GameServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Url);
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            string reply;
            lock (players) reply = Answer(context.Request.Url.AbsolutePath.Trim('/'), HttpUtility.ParseQueryString(body));
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    string Answer(string action, System.Collections.Specialized.NameValueCollection form)
    {
        string id = form["playerID"] ?? string.Empty;
        if (!players.TryGetValue(id, out Player player)) players[id] = player = new Player();
        switch (action)
        {
            case "PlayerActivityUserAction/getActivityUserStatus":
                return Ok(new { status = player.offerStatus });
            case "PlayerActivityUserAction/addActivityUser":
                string mobile = form["mobile"] ?? string.Empty;
                if (mobile.Length != 11 || !mobile.All(char.IsDigit) || mobile != form["verifyMobile"])
                    return Refuse("the two numbers must be the same 11 digits");
                player.offerStatus = 2;
                return Ok(new { mobile });
            case "PlayerLuckDrawAction/luckDraw":
                int multiple = random.Next(1, 4);
                return Ok(new { multiple, reward = 100 * multiple });
            case "PlayerTaskAction/getTaskList":
                return Ok(player.tasks);
            case "PlayerTaskAction/receiveTask":
                PlayerTask task = player.tasks.FirstOrDefault(t => t.taskID.ToString() == form["taskID"]);
                if (task == null || task.CurStart != 2) return Refuse("the task can not be claimed");
                task.CurStart = 3;
                return Ok(task);
            case "PlayerShopAction/buyShop":
            case "PlayerShopAction/cheatShop":
            case "PlayerShopAction/openAllRole":
            case "PlayerShopAction/buyCard":
                player.purchases.Add(action + " " + (form["shopID"] ?? form["type"]) + " x" + (form["count"] ?? "1"));
                return Ok(new { purchases = player.purchases.Count });
            default:
                return Refuse("unknown action " + action);
        }
    }

    static string Ok(object data) => JsonSerializer.Serialize(new { status = 1, data });
    static string Refuse(string message) => JsonSerializer.Serialize(new { status = 0, info = new { message } });

    public void Dispose() => listener.Close();
}
