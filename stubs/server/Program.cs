// Stand-in for the trading server that MemberRiskClient talks to (the real one cannot be had).
// HTTP servlet, WebSocket servlet, market movement, operator endpoints and update files, all on
// one Kestrel port bound to 127.0.0.1.
//
//   dotnet run --project stubs/server -- --urls http://127.0.0.1:8080 [--em 0|1] [--tick N] [--data path]
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using TradeServerStub;

var builder = WebApplication.CreateBuilder(args);
var cfg = builder.Configuration;
if (string.IsNullOrEmpty(cfg["urls"])) builder.WebHost.UseUrls("http://127.0.0.1:8080");
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);

string dataPath = cfg["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json");
int? emArg = int.TryParse(cfg["em"], out var em) ? em : null;
int tick = int.TryParse(cfg["tick"], out var t) ? t : 3;
string updateDir = Path.Combine(AppContext.BaseDirectory, "update");

var state = new State(dataPath, emArg);
void Log(string line) => Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {line}");

// pushes: one pi 1 frame, then the pi 2 frames spaced so the client's queue keeps each of them
state.Push = frames => _ = Task.Run(async () =>
{
    for (int i = 0; i < frames.Count; i++)
    {
        if (i > 0) await Task.Delay(30);
        var conns = state.LiveSockets();
        await Task.WhenAll(conns.Select(c => c.Send(frames[i])));
    }
});
state.SessionsEnded = (ended, notify) => _ = Task.Run(async () =>
{
    foreach (var s in ended)
    {
        var conns = state.DetachAll(s);
        if (notify) Log($"session {s.Si} of {s.An} ended: rid={s.EndRid} {s.EndMsg} ({conns.Count} socket(s))");
        foreach (var c in conns)
        {
            if (notify) await c.Send(State.Frame(3101, new JsonObject(), s.Si, 0, s.EndRid, s.EndMsg));
            _ = Task.Delay(notify ? 1000 : 0).ContinueWith(_ => c.Close());
        }
    }
});

var app = builder.Build();
app.UseWebSockets();
// CheckUpdate asks for "<uurl>\AutoUpdate.exe": take a backslash after /update as the separator
app.Use((ctx, next) =>
{
    string p = ctx.Request.Path.Value ?? "";
    if (p.StartsWith("/update\\", StringComparison.OrdinalIgnoreCase)) ctx.Request.Path = "/update/" + p[8..];
    return next(ctx);
});
app.UseRouting();

// ---- HTTP servlet: every protocol id on one POST ----
app.MapPost("/tradeweb/tradeHttpServlet", async (HttpContext ctx) =>
{
    string text = await new StreamReader(ctx.Request.Body, Encoding.UTF8).ReadToEndAsync();
    var ip = ctx.Connection.RemoteIpAddress;
    string reply = state.Handle(text, ip == null ? "" : (ip.IsIPv4MappedToIPv6 ? ip.MapToIPv4() : ip).ToString(), ctx.Request.Host.ToString(), out var logLine);
    Log(logLine);
    ctx.Response.ContentType = "application/json; charset=utf-8";
    await ctx.Response.WriteAsync(reply, Encoding.UTF8);
});

// ---- WebSocket servlet: heartbeat 3101 in, pushes 1 / 2 / 15257 out ----
app.Map("/tradeweb/tradeWebSocketServlet", async (HttpContext ctx) =>
{
    if (!ctx.WebSockets.IsWebSocketRequest) { ctx.Response.StatusCode = 400; return; }
    string si = ctx.Request.Query["hs_sid_t"].ToString();
    using var ws = await ctx.WebSockets.AcceptWebSocketAsync();
    var conn = new WsConn(ws);
    var s = state.FindSession(si);
    bool live = state.Attach(s, conn);
    Log($"ws open si={si} {(live ? "an=" + s.An : "(no live session)")}");
    if (!live) _ = Task.Delay(5000).ContinueWith(async _ => await Refuse(conn, si, 0));   // no heartbeat came: refuse anyway

    var buf = new byte[8192]; var msg = new MemoryStream();
    try
    {
        while (ws.State == WebSocketState.Open)
        {
            var r = await ws.ReceiveAsync(buf, ctx.RequestAborted);
            if (r.MessageType == WebSocketMessageType.Close) { await conn.Close(); break; }
            msg.Write(buf, 0, r.Count);
            if (!r.EndOfMessage) continue;
            string text = Encoding.UTF8.GetString(msg.ToArray()); msg.SetLength(0);
            JsonObject hd = null;
            try { hd = JsonNode.Parse(text)?["hd"] as JsonObject; } catch (Exception) { }
            if (hd == null || J.Long(hd["pi"]) != 3101) continue;               // only the heartbeat is a request here
            int sq = (int)(J.Long(hd["sq"]) ?? 0);
            var cur = state.FindSession(si);
            if (cur != null && cur.Live) await conn.Send(State.Frame(3101, state.HeartbeatBody(), si, sq));
            else await Refuse(conn, si, sq);
        }
    }
    catch (Exception e) when (e is WebSocketException or OperationCanceledException) { }
    finally { state.Detach(s, conn); Log($"ws closed si={si}"); }
});

async Task Refuse(WsConn conn, string si, int sq)
{
    if (conn.Closed) return;
    var s = state.FindSession(si);
    await conn.Send(State.Frame(3101, new JsonObject(), si, sq, s?.EndRid ?? State.LoginFailure, s?.EndMsg ?? "未登录或会话已失效"));
    await Task.Delay(500);
    await conn.Close();
}

// ---- operator's side ----
app.MapPost("/admin/quote", async (HttpContext ctx) => await Admin(ctx, b =>
    new JsonObject { ["ok"] = true, ["quote"] = state.AdminQuote(J.Long(b["id"]) ?? -1, J.Dec(b["n"]) ?? 0, J.Dec(b["cv"]) ?? 1) }));
app.MapPost("/admin/status", async (HttpContext ctx) => await Admin(ctx, b =>
{
    int st = (int)(J.Long(b["mtstatus"]) ?? throw new BizError(-1, "mtstatus missing"));
    state.AdminStatus(st, J.Str(b["tedate"]));
    return new JsonObject { ["ok"] = true, ["mtstatus"] = st };
}));
app.MapPost("/admin/kick", async (HttpContext ctx) => await Admin(ctx, b =>
    new JsonObject { ["ok"] = true, ["ended"] = state.Kick(J.Str(b["an"]) ?? "") }));

async Task Admin(HttpContext ctx, Func<JsonObject, JsonObject> work)
{
    string text = await new StreamReader(ctx.Request.Body, Encoding.UTF8).ReadToEndAsync();
    JsonObject reply;
    try { reply = work(J.Obj(string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text))); }
    catch (Exception e) { ctx.Response.StatusCode = 400; reply = new JsonObject { ["ok"] = false, ["error"] = e.Message }; }
    Log($"{ctx.Request.Path} {text.Trim()} -> {Json.Text(reply)}");
    ctx.Response.ContentType = "application/json; charset=utf-8";
    await ctx.Response.WriteAsync(Json.Text(reply), Encoding.UTF8);
}

// ---- update files for the client's update check (UpdateList.xml, AutoUpdate.exe) ----
app.MapGet("/update/{**file}", (string file) =>
{
    string name = Path.GetFileName((file ?? "").Replace('\\', '/'));
    string path = Path.Combine(updateDir, name);
    if (name.Length == 0 || !File.Exists(path)) return Results.NotFound();
    return Results.File(path, name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? "text/xml" : "application/octet-stream");
});

// ---- market movement every N seconds (0 = off) ----
if (tick > 0)
    _ = Task.Run(async () =>
    {
        using var timer = new PeriodicTimer(TimeSpan.FromSeconds(tick));
        while (await timer.WaitForNextTickAsync())
            try { state.MarketTick(); } catch (Exception e) { Log("tick failed: " + e.Message); }
    });

Log($"trading server stand-in: data {dataPath}; member did={state.D.Did}; accounts {string.Join(", ", state.D.Accounts.Select(a => a.An))}; em={state.Em}; tick={tick}s; {state.D.Contracts.Count} contracts, {state.D.Customers.Count} customers");
app.Run();

/// <summary>One client WebSocket; sends are serialised.</summary>
class WsConn(WebSocket ws)
{
    readonly SemaphoreSlim gate = new(1, 1);
    public bool Closed { get; private set; }

    public async Task Send(string text)
    {
        await gate.WaitAsync();
        try { if (ws.State == WebSocketState.Open) await ws.SendAsync(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text, true, CancellationToken.None); }
        catch (Exception) { }
        finally { gate.Release(); }
    }

    public async Task Close()
    {
        await gate.WaitAsync();
        try
        {
            Closed = true;
            if (ws.State is WebSocketState.Open or WebSocketState.CloseReceived)
                await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "session ended", CancellationToken.None);
        }
        catch (Exception) { }
        finally { gate.Release(); }
    }
}
