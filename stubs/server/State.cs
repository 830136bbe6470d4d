// Stand-in for the trading server (MemberRiskClient's other side): the data file's model, the
// sessions, the market, and the work behind every protocol id. State lives in memory; a restart
// starts again from data.json.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace TradeServerStub;

// ---- data model (also the data file's shape; keys match case-insensitively) -----------------------

class PV { public decimal P { get; set; } public decimal Q { get; set; } }

class Contract
{
    public long Id { get; set; }
    public string Symbol { get; set; } = "";
    public string Name { get; set; } = "";
    public int Scale { get; set; }
    public int AeUnit { get; set; } = 1;
    public decimal SpUnit { get; set; } = 1;
    public int TeStatus { get; set; } = 1;
    public int SwOrder { get; set; }
    public int FeNumber { get; set; } = 5;
    public string QtUnit { get; set; } = "";
    public decimal O { get; set; }
    public decimal Ycp { get; set; }
    public decimal Yrp { get; set; }
    public decimal N { get; set; }          // last price
    public decimal V { get; set; }          // volume so far today
    public decimal Hv { get; set; }         // hold volume
    public Depth Depth { get; set; } = new();
    // live quote fields
    public decimal H, L, Cv, Tr;
    public int Type = 1;
    public DateTime Qt;
    public List<Tick> History = new();
}

class Depth { public List<PV> S { get; set; } = new(); public List<PV> B { get; set; } = new(); }

record Tick(long Id, decimal H, decimal L, decimal N, decimal V, decimal Cv, decimal Tr, decimal Hv,
            DateTime Qt, decimal O, decimal Ycp, decimal Yrp, int Type);

class Holding
{
    public string Hdno { get; set; } = "";
    public long CtId { get; set; }
    public int BsFlag { get; set; } = 1;    // 1 long, 2 short
    public decimal Qty { get; set; }
    public decimal FzQty { get; set; }
    public decimal OpPrice { get; set; }
    public decimal HdPrice { get; set; }
    public string OnTime { get; set; } = "today";
    public string Oracc { get; set; } = "";
}

class Customer
{
    public string Num { get; set; } = "";
    public string An { get; set; } = "";
    public string CName { get; set; } = "";
    public decimal Pvbe { get; set; }
    public decimal Atin { get; set; }
    public decimal Atout { get; set; }
    public decimal Charge { get; set; }
    public decimal Fzce { get; set; }
    public decimal Deferred { get; set; }
    public decimal Pl { get; set; }
    public decimal Fzmg { get; set; }
    public decimal Credit { get; set; }
    public decimal Atlock { get; set; }
    public decimal Rksp1 { get; set; } = 1.2m;
    public decimal Rksp2 { get; set; } = 0.8m;
    public decimal? MgRate { get; set; }   // margin rate; the settings' marginRate when absent
    public List<Holding> Holdings { get; set; } = new();
}

class StorageOrder
{
    public long Id { get; set; }
    public long Did { get; set; }           // the dealer's id
    public string DCode { get; set; } = "";
    public string DName { get; set; } = "";
    public int DCateId { get; set; } = 5;   // -1,1..5 (account types)
    public long CtId { get; set; }
    public int BsFlag { get; set; } = 1;
    public decimal Qty { get; set; }
    public decimal FreezeQty { get; set; }
    public decimal Price { get; set; }
    public string Time { get; set; } = "today";
}

class Schedule
{
    public long Sdid { get; set; }
    public long CtId { get; set; }
    public int BsFlag { get; set; } = 1;
    public decimal Qty { get; set; }
    public decimal Fee { get; set; }
    public int IntervalDays { get; set; } = 1;
    public int Days { get; set; } = 1;
    public string StTime { get; set; } = "today";
    public int Status { get; set; } = 1;    // 1 applied, 2 cancelled, 3 done
    public string EdTime = "";
    public List<ScheduleDetail> Details = new();
}

class ScheduleDetail { public long Id, Sdid, CtId; public int BsFlag; public decimal Qty, Fee; public string Time = ""; }

class Account
{
    public string An { get; set; } = "";
    public string Password { get; set; }    // plain; or give PwdHash = GetMD5("<an>_<password>", 3)
    public string PwdHash { get; set; }
    public string Name { get; set; } = "";
    public long Ud { get; set; }
    public int AnType { get; set; } = 2;
}

class OnlineSeed
{
    public string An { get; set; } = "";
    public string CName { get; set; } = "";
    public int AnType { get; set; } = 5;
    public int SeType { get; set; } = 4;
    public string Ip { get; set; } = "127.0.0.1";
    public string Time { get; set; } = "today";
}

class Settings
{
    public int Em { get; set; } = 1;
    public int UFlag { get; set; } = 2;
    public string UUrl { get; set; } = "";
    public decimal MarginRate { get; set; } = 0.1m;
    public int MtStatus { get; set; } = 5;
    public string TeDate { get; set; } = "";
    public int HoldDays { get; set; } = 30;
}

class Generate { public int Seed { get; set; } = 7; public int Customers { get; set; } public int StorageOrders { get; set; } public int Schedules { get; set; } public int Online { get; set; } }

class DataFile
{
    public Settings Settings { get; set; } = new();
    public long Did { get; set; }
    public List<Account> Accounts { get; set; } = new();
    public List<Contract> Contracts { get; set; } = new();
    public List<Customer> Customers { get; set; } = new();
    public List<StorageOrder> StorageOrders { get; set; } = new();
    public List<Schedule> Schedules { get; set; } = new();
    public List<OnlineSeed> Online { get; set; } = new();
    public Generate Generate { get; set; } = new();
}

class Session
{
    public string Si = "", Ticket = "", An = "", CName = "", Ip = "";
    public int AnType, SeType, Em;
    public DateTime LoginTime;
    public bool Live = true;
    public int EndRid; public string EndMsg = "";
    public readonly List<WsConn> Sockets = new();
}

/// <summary>A business failure: becomes rid/rmsg in the reply head.</summary>
class BizError(int rid, string msg) : Exception(msg) { public int Rid { get; } = rid; }

// ---- the server's state and work ---------------------------------------------------------------

class State
{
    public const string TimeFmt = "yyyy-MM-dd HH:mm:ss";
    public const int LoginFailure = -101, LoginElsewhere = -102;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public readonly object Gate = new();
    public readonly DataFile D;
    public int Em, MtStatus;
    public string TeDate;
    readonly Dictionary<string, Session> sessions = new();
    readonly Random rnd = new(12345);
    long nextSdid, nextDetailId;

    /// <summary>Raised with a push frame's text for every live WebSocket (pi 1, 2, 15257).</summary>
    public Action<List<string>> Push = _ => { };

    public State(string path, int? emOverride)
    {
        var opts = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
        D = JsonSerializer.Deserialize<DataFile>(File.ReadAllText(path), opts);
        Em = emOverride ?? D.Settings.Em;
        MtStatus = D.Settings.MtStatus;
        TeDate = string.IsNullOrEmpty(D.Settings.TeDate) ? DateTime.Today.ToString("yyyy-MM-dd") : D.Settings.TeDate;
        foreach (var a in D.Accounts) a.PwdHash = (a.PwdHash ?? Crypto.Md5Upper($"{a.An}_{a.Password}")).ToUpperInvariant();
        GenerateRows();
        foreach (var c in D.Customers) foreach (var h in c.Holdings) h.OnTime = ResolveTime(h.OnTime);
        foreach (var o in D.StorageOrders) o.Time = ResolveTime(o.Time);
        foreach (var s in D.Schedules) { s.StTime = ResolveTime(s.StTime); BuildDetails(s); }
        nextSdid = D.Schedules.Select(s => s.Sdid).DefaultIfEmpty(0).Max() + 1;
        foreach (var c in D.Contracts) Backfill(c);
        foreach (var o in D.Online)
        {
            var s = new Session { Si = Crypto.RandomHex(16), Ticket = Crypto.RandomHex(16), An = o.An, CName = o.CName, AnType = o.AnType, SeType = o.SeType, Ip = o.Ip, LoginTime = DateTime.ParseExact(ResolveTime(o.Time), TimeFmt, Inv) };
            sessions[s.Si] = s;
        }
    }

    /// <summary>"today", "today+2", "today-3 10:15:00" (relative to the start day) or an absolute date.</summary>
    public static string ResolveTime(string t)
    {
        t = (t ?? "").Trim();
        if (t.StartsWith("today", StringComparison.OrdinalIgnoreCase))
        {
            string rest = t[5..].Trim(); int days = 0; string clock = rest;
            if (rest.StartsWith('+') || rest.StartsWith('-'))
            {
                int sp = rest.IndexOf(' ');
                days = int.Parse(sp >= 0 ? rest[..sp] : rest, Inv);
                clock = sp >= 0 ? rest[(sp + 1)..].Trim() : "";
            }
            if (clock.Length == 0) clock = "00:00:00";
            var d = DateTime.Today.AddDays(days).Add(TimeSpan.Parse(clock, Inv));
            return d.ToString(TimeFmt, Inv);
        }
        return DateTime.Parse(t, Inv).ToString(TimeFmt, Inv);
    }

    static decimal R2(decimal v) => decimal.Round(v, 2, MidpointRounding.AwayFromZero);
    static decimal R4(decimal v) => decimal.Round(v, 4, MidpointRounding.AwayFromZero);
    static string F(decimal v) => v.ToString("0.############", Inv);
    Contract Ct(long id) => D.Contracts.FirstOrDefault(c => c.Id == id);

    // ---- seeding ----

    /// <summary>Adds the data file's "generate" rows (deterministic), so the client's 100-row pages overflow.</summary>
    void GenerateRows()
    {
        var g = D.Generate; var r = new Random(g.Seed);
        if (D.Contracts.Count == 0) return;
        Contract Pick() => D.Contracts[r.Next(D.Contracts.Count)];
        decimal Near(Contract c, int pct) => decimal.Round(c.N * (1 + (r.Next(-pct, pct + 1) / 100m)) / c.SpUnit) * c.SpUnit;
        string[] fam = { "王", "李", "张", "刘", "陈", "杨", "赵", "黄", "周", "吴" };
        for (int i = 1; i <= g.Customers; i++)
        {
            var cu = new Customer { Num = $"8001{900 + i:0000}", An = $"G{900 + i:0000}", CName = $"{fam[r.Next(fam.Length)]}客户{i:000}", Pvbe = r.Next(20, 500) * 1000m, Atin = r.Next(0, 50) * 1000m, Atout = r.Next(0, 20) * 1000m, Charge = r.Next(0, 3000), Deferred = r.Next(0, 500), Pl = r.Next(-20000, 20000), Fzmg = r.Next(0, 5) * 1000m, Atlock = r.Next(0, 3) * 1000m, Credit = 0, Rksp1 = 1.5m, Rksp2 = 1.0m };
            int n = r.Next(0, 4);
            for (int k = 0; k < n; k++)
            {
                var c = Pick(); decimal hp = Near(c, 6);
                decimal budget = cu.Pvbe * r.Next(15, 120) / 100m / n;          // margin this holding takes
                decimal qty = Math.Max(1, decimal.Round(budget / (hp * c.AeUnit * D.Settings.MarginRate)));
                cu.Holdings.Add(new Holding { Hdno = $"H{900 + i:0000}{k + 1}", CtId = c.Id, BsFlag = r.Next(1, 3), Qty = qty, FzQty = 0, OpPrice = hp, HdPrice = hp, OnTime = $"today-{r.Next(0, 20)} {r.Next(9, 15):00}:{r.Next(60):00}:00", Oracc = cu.An });
            }
            D.Customers.Add(cu);
        }
        long oid = D.StorageOrders.Select(o => o.Id).DefaultIfEmpty(0).Max();
        for (int i = 1; i <= g.StorageOrders; i++)
        {
            var c = Pick(); decimal q = r.Next(1, 60);
            D.StorageOrders.Add(new StorageOrder { Id = ++oid, Did = 70000 + i, DCode = $"D{70000 + i}", DName = $"{fam[r.Next(fam.Length)]}氏商贸{i:000}", DCateId = r.Next(3, 6), CtId = c.Id, BsFlag = r.Next(1, 3), Qty = q, FreezeQty = r.Next(0, 3) == 0 ? decimal.Floor(q / 2) : 0, Price = Near(c, 5), Time = $"today{(r.Next(-5, 15)):+0;-0} 00:00:00" });
        }
        long sd = D.Schedules.Select(s => s.Sdid).DefaultIfEmpty(0).Max();
        for (int i = 1; i <= g.Schedules; i++)
        {
            var c = Pick();
            D.Schedules.Add(new Schedule { Sdid = ++sd, CtId = c.Id, BsFlag = r.Next(1, 3), Qty = r.Next(1, 30) * 2, Fee = Near(c, 5), IntervalDays = r.Next(1, 4), Days = r.Next(1, 6), StTime = $"today{(r.Next(-5, 20)):+0;-0}", Status = r.Next(1, 4) });
        }
        for (int i = 1; i <= g.Online; i++)
            D.Online.Add(new OnlineSeed { An = $"G{900 + i:0000}", CName = $"客户{i:000}", AnType = 5, SeType = new[] { 2, 4, 6, 10 }[r.Next(4)], Ip = $"10.0.{r.Next(1, 9)}.{r.Next(2, 250)}", Time = $"today {r.Next(8, 12):00}:{r.Next(60):00}:{r.Next(60):00}" });
    }

    /// <summary>A schedule's detail rows: one per performance day, the quantity split over the days.</summary>
    void BuildDetails(Schedule s)
    {
        s.Days = Math.Max(1, s.Days); s.IntervalDays = Math.Max(1, s.IntervalDays);
        var st = DateTime.ParseExact(s.StTime, TimeFmt, Inv);
        s.EdTime = st.AddDays((s.Days - 1) * s.IntervalDays).ToString(TimeFmt, Inv);
        s.Details.Clear();
        decimal each = decimal.Floor(s.Qty / s.Days * 100) / 100, left = s.Qty;
        for (int k = 0; k < s.Days; k++)
        {
            decimal q = k == s.Days - 1 ? left : each; left -= q;
            s.Details.Add(new ScheduleDetail { Id = ++nextDetailId, Sdid = s.Sdid, CtId = s.CtId, BsFlag = s.BsFlag, Qty = q, Fee = s.Fee, Time = st.AddDays(k * s.IntervalDays).ToString(TimeFmt, Inv) });
        }
    }

    /// <summary>Today's earlier ticks: a walk from the open to the data file's last price.</summary>
    void Backfill(Contract c)
    {
        if (c.O <= 0) c.O = c.N;
        int steps = 40; var now = DateTime.Now; decimal v0 = Math.Max(0, c.V);
        c.H = c.L = c.O; c.V = 0; c.Tr = 0; decimal hv = c.Hv;
        for (int i = 1; i <= steps; i++)
        {
            decimal target = c.O + (c.N - c.O) * i / steps;
            decimal p = i == steps ? c.N : RoundStep(c, target + rnd.Next(-2, 3) * c.SpUnit);
            decimal q = Math.Max(1, decimal.Round(v0 / steps));
            c.H = Math.Max(c.H, p); c.L = Math.Min(c.L, p);
            c.V += q; c.Cv = q; c.Tr += p * q * c.AeUnit; c.Type = rnd.Next(1, 11);
            c.Qt = now.AddSeconds(-30 * (steps - i));
            c.Hv = hv;
            c.History.Add(Snap(c, p));
        }
        c.N = c.History[^1].N;
        if (c.Depth.S.Count == 0 || c.Depth.B.Count == 0) RebuildDepth(c);
    }

    static decimal RoundStep(Contract c, decimal p) =>
        Math.Max(c.SpUnit, decimal.Round(decimal.Round(p / c.SpUnit) * c.SpUnit, c.Scale));

    Tick Snap(Contract c, decimal n) => new(c.Id, c.H, c.L, n, c.V, c.Cv, R2(c.Tr), c.Hv, c.Qt, c.O, c.Ycp, c.Yrp, c.Type);

    void RebuildDepth(Contract c)
    {
        c.Depth = new Depth();
        for (int i = 0; i < 5; i++)
        {
            c.Depth.S.Add(new PV { P = c.N + (i + 1) * c.SpUnit, Q = rnd.Next(1, 60) });
            c.Depth.B.Add(new PV { P = Math.Max(c.SpUnit, c.N - i * c.SpUnit), Q = rnd.Next(1, 60) });
        }
    }

    // ---- market ----

    /// <summary>A trade at a price: updates the quote, tick history and depth. Call under Gate.</summary>
    void Trade(Contract c, decimal price, decimal qty, int type)
    {
        c.N = decimal.Round(price, Math.Max(c.Scale, 0));
        if (c.H <= 0 || c.N > c.H) c.H = c.N;
        if (c.L <= 0 || c.N < c.L) c.L = c.N;
        c.Cv = qty; c.V += qty; c.Tr += c.N * qty * c.AeUnit; c.Type = type; c.Qt = DateTime.Now;
        if (type is 1 or 3 or 6 or 8) c.Hv += qty;                  // opening trades
        else if (type is 2 or 4 or 7 or 9) c.Hv = Math.Max(0, c.Hv - qty);
        c.History.Add(Snap(c, c.N));
        if (c.History.Count > 2000) c.History.RemoveRange(0, c.History.Count - 2000);
        RebuildDepth(c);
    }

    /// <summary>The frames pushed after trades: one pi 1 with every changed contract, then a pi 2 per contract.</summary>
    List<string> TradeFrames(IEnumerable<Contract> changed)
    {
        var list = changed.ToList(); var frames = new List<string>();
        string recs = string.Join(";", list.Select(c => string.Join("|", c.Id.ToString(Inv), F(c.H), F(c.L), F(c.N), c.Qt.ToString("yyyyMMddHHmmss", Inv), F(c.Cv), F(R2(c.Tr)), F(c.Hv), F(c.V), c.Type.ToString(Inv))));
        frames.Add(Frame(1, JsonValue.Create(recs)));
        foreach (var c in list) frames.Add(Frame(2, DepthJson(c)));
        return frames;
    }

    public static string Frame(int pi, JsonNode bd, string si = "", int sq = 0, int rid = 0, string rmsg = "") =>
        Json.Text(new JsonObject { ["hd"] = new JsonObject { ["pi"] = pi, ["si"] = si, ["sq"] = sq, ["rid"] = rid, ["rmsg"] = rmsg }, ["bd"] = bd });

    /// <summary>Market movement: each contract's last price moves by a step and a quantity trades.</summary>
    public void MarketTick()
    {
        List<string> frames;
        lock (Gate)
        {
            if (MtStatus != 5) return;                              // moves only while trading
            foreach (var c in D.Contracts)
            {
                decimal p = RoundStep(c, c.N + rnd.Next(-2, 3) * c.SpUnit);
                if (c.Yrp > 0 && Math.Abs(p - c.Yrp) > c.Yrp * 0.1m) p = RoundStep(c, c.N - Math.Sign(p - c.Yrp) * c.SpUnit);
                Trade(c, p, rnd.Next(1, 21), rnd.Next(1, 11));
            }
            frames = TradeFrames(D.Contracts);
        }
        Push(frames);
    }

    /// <summary>Operator: a trade at a price (POST /admin/quote).</summary>
    public JsonObject AdminQuote(long id, decimal n, decimal cv)
    {
        List<string> frames; JsonObject q;
        lock (Gate)
        {
            var c = Ct(id) ?? throw new BizError(-9202, $"contract {id} not found");
            if (n <= 0) throw new BizError(-9205, "price must be > 0");
            Trade(c, n, cv > 0 ? cv : 1, rnd.Next(1, 11));
            frames = TradeFrames(new[] { c }); q = QuoteJson(c.History[^1]);
        }
        Push(frames);
        return q;
    }

    /// <summary>Operator: a market status change, pushed as pi 15257.</summary>
    public void AdminStatus(int status, string tedate)
    {
        string frame;
        lock (Gate)
        {
            MtStatus = status;
            if (!string.IsNullOrEmpty(tedate)) TeDate = tedate;
            frame = Frame(15257, new JsonObject { ["no"] = new JsonArray(new JsonObject { ["mtstatus"] = MtStatus, ["tedate"] = TeDate }) });
        }
        Push(new List<string> { frame });
    }

    // ---- sessions ----

    public Session FindSession(string si) { lock (Gate) return si != null && sessions.TryGetValue(si, out var s) ? s : null; }

    /// <summary>Adds a socket to a live session; false when the session is unknown or ended.</summary>
    public bool Attach(Session s, WsConn c) { lock (Gate) { if (s == null || !s.Live) return false; s.Sockets.Add(c); return true; } }
    public void Detach(Session s, WsConn c) { if (s != null) lock (Gate) s.Sockets.Remove(c); }
    public List<WsConn> DetachAll(Session s) { lock (Gate) { var l = s.Sockets.ToList(); s.Sockets.Clear(); return l; } }
    public List<WsConn> LiveSockets() { lock (Gate) return sessions.Values.Where(s => s.Live).SelectMany(s => s.Sockets).ToList(); }

    /// <summary>Ends a session; its sockets get a 3101 with rid &lt; 0 and are closed (by the caller of the returned list).</summary>
    List<Session> End(Func<Session, bool> which, int rid, string msg)
    {
        var ended = sessions.Values.Where(s => s.Live && which(s)).ToList();
        foreach (var s in ended) { s.Live = false; s.EndRid = rid; s.EndMsg = msg; }
        return ended;
    }

    /// <summary>Raised after sessions end; true = tell their sockets (3101 with rid &lt; 0) before closing them.</summary>
    public Action<List<Session>, bool> SessionsEnded = (_, _) => { };

    public int Kick(string an)
    {
        List<Session> ended;
        lock (Gate) ended = End(s => s.An == an, LoginFailure, "会话已被服务端结束，请重新登录");
        SessionsEnded(ended, true);
        return ended.Count;
    }

    public JsonObject HeartbeatBody()
    {
        lock (Gate) return new JsonObject { ["tetime"] = DateTime.Now.ToString(TimeFmt, Inv), ["tedate"] = TeDate, ["mtstatus"] = MtStatus };
    }

    // ---- HTTP servlet ----

    /// <summary>One POST /tradeweb/tradeHttpServlet: request text in, reply text out.</summary>
    public string Handle(string text, string ip, string host, out string logLine)
    {
        int pi = 0, sq = 0; string si = "";
        JsonObject req;
        try
        {
            req = JsonNode.Parse(text) as JsonObject;
            var hd = req?["hd"] as JsonObject ?? throw new Exception("no hd");
            pi = (int)(J.Long(hd["pi"]) ?? 0); sq = (int)(J.Long(hd["sq"]) ?? 0); si = J.Str(hd["si"]) ?? "";
        }
        catch (Exception)
        {
            logLine = "bad request (not the packet JSON)";
            return Frame(pi, new JsonObject(), si, sq, -9000, "请求数据格式错误");
        }

        List<Session> ended = null; List<string> frames = null;
        try
        {
            if (pi == 10001)
            {
                JsonObject bdLogin;
                lock (Gate) bdLogin = Login(J.Obj(req["bd"]), ip, host, out ended);
                SessionsEnded(ended, true);
                logLine = $"pi=10001 an={J.Str(req["bd"]?["an"])} -> si={bdLogin["si"]}";
                return Frame(pi, bdLogin, J.Str(bdLogin["si"]), sq);
            }
            Session s = FindSession(si);
            if (s == null || !s.Live)
            {
                if (pi == 10002) { logLine = "pi=10002 (no live session)"; return Frame(pi, new JsonObject(), si, sq); }
                int rid = s?.EndRid ?? LoginFailure; string msg = s?.EndMsg ?? "未登录或会话已失效";
                logLine = $"pi={pi} si={si} -> rid={rid}";
                return Frame(pi, new JsonObject(), si, sq, rid, msg);
            }
            bool crypt = s.Em == 1 && pi is not (10001 or 10002 or 10003);
            JsonObject bd;
            var raw = req["bd"];
            if (raw is JsonValue v && v.TryGetValue<string>(out var str))
            {
                try { bd = JsonNode.Parse(crypt ? Crypto.Decrypt(str, Crypto.HexToBytes(s.Ticket)) : str) as JsonObject ?? new JsonObject(); }
                catch (Exception) { throw new BizError(-9000, "请求数据解密失败"); }
            }
            else bd = raw as JsonObject ?? new JsonObject();

            JsonObject body;
            lock (Gate) body = Dispatch(pi, bd, s, out frames);
            if (frames != null) Push(frames);
            if (pi == 10002) SessionsEnded(new List<Session> { s }, false);   // logout: its sockets are closed quietly
            logLine = $"pi={pi} an={s.An} rid=0";
            JsonNode outBd = crypt ? JsonValue.Create(Crypto.Encrypt(Json.Text(body), Crypto.HexToBytes(s.Ticket))) : body;
            return Frame(pi, outBd, si, sq);
        }
        catch (BizError e)
        {
            logLine = $"pi={pi} si={si} -> rid={e.Rid} {e.Message}";
            return Frame(pi, new JsonObject(), si, sq, e.Rid, e.Message);
        }
    }

    JsonObject Dispatch(int pi, JsonObject bd, Session s, out List<string> frames)
    {
        frames = null;
        switch (pi)
        {
            case 10002: s.Live = false; s.EndRid = LoginFailure; s.EndMsg = "已退出登录"; return new JsonObject();
            case 11029: return new JsonObject { ["ct"] = new JsonArray(D.Contracts.Select(ContractJson).ToArray()) };
            case 10110: return new JsonObject { ["qn"] = new JsonArray(AskedContracts(bd["id"]).Select(c => (JsonNode)QuoteJson(c.History[^1])).ToArray()) };
            case 15261: return new JsonObject { ["lpq"] = new JsonArray(AskedContracts(bd["id"]).Select(c => (JsonNode)DepthJson(c)).ToArray()) };
            case 10115: return Ticks(bd);
            case 11008: return new JsonObject { ["mtstatus"] = MtStatus, ["tedate"] = TeDate };
            case 11032: return Funds(bd);
            case 11007: return new JsonObject { ["hr"] = new JsonArray(CustomerOf(J.Str(bd["an"])).Holdings.Select(HoldingJson).ToArray()) };
            case 12211: return ForceClose(bd, out frames);
            case 12203: return ChangePassword(bd, s);
            case 11033: case 11035: return Online(bd);
            case 19002: return StorageOrders(bd);
            case 19003: return ApplySchedule(bd, s);
            case 19004: return Schedules(bd);
            case 19006: return ScheduleDetails(bd);
            default: throw new BizError(-9999, $"不支持的协议号 {pi}");
        }
    }

    // 10001
    JsonObject Login(JsonObject bd, string ip, string host, out List<Session> ended)
    {
        string an = J.Str(bd["an"]) ?? "", cd = (J.Str(bd["cd"]) ?? "").ToUpperInvariant();
        var a = D.Accounts.FirstOrDefault(x => x.An == an) ?? throw new BizError(-9001, "账号不存在");
        if (cd != a.PwdHash) throw new BizError(-9002, "密码错误");
        ended = End(x => x.An == an, LoginElsewhere, "账号已在别处登录");
        var s = new Session { Si = Crypto.RandomHex(16), Ticket = Crypto.RandomHex(16), An = a.An, CName = a.Name, AnType = a.AnType, SeType = (int)(J.Long(bd["ls"]) ?? 9), Ip = ip, LoginTime = DateTime.Now, Em = Em };
        sessions[s.Si] = s;
        string ct = Crypto.Encrypt($"{s.Ticket}|{DateTime.Now.ToString(TimeFmt, Inv)}", Crypto.HexToBytes(a.PwdHash));
        string uurl = (D.Settings.UUrl ?? "").Replace("{host}", host);      // {host} = the Host the client used
        return new JsonObject { ["si"] = s.Si, ["ud"] = a.Ud, ["ct"] = ct, ["em"] = s.Em, ["st"] = Crypto.RandomHex(16), ["did"] = D.Did, ["name"] = a.Name, ["uflag"] = D.Settings.UFlag, ["uurl"] = uurl };
    }

    /// <summary>10110/15261 "id": null, a list, {"id": list} or one id; nothing asked = all.</summary>
    IEnumerable<Contract> AskedContracts(JsonNode id)
    {
        var ids = new HashSet<long>();
        void Walk(JsonNode n)
        {
            if (n is JsonArray arr) foreach (var x in arr) Walk(x);
            else if (n is JsonObject o) Walk(o["id"]);
            else if (J.Long(n) is long l) ids.Add(l);
        }
        Walk(id);
        return ids.Count == 0 ? D.Contracts : D.Contracts.Where(c => ids.Contains(c.Id));
    }

    // 10115
    JsonObject Ticks(JsonObject bd)
    {
        var c = Ct(J.Long(bd["id"]) ?? -1);
        int count = (int)(J.Long(bd["c"]) ?? 50); if (count <= 0) count = 50;
        var rows = c == null ? new List<Tick>() : c.History.Skip(Math.Max(0, c.History.Count - count)).ToList();
        return new JsonObject { ["qn"] = new JsonArray(rows.Select(t => (JsonNode)QuoteJson(t)).ToArray()) };
    }

    Customer CustomerOf(string an) =>
        D.Customers.FirstOrDefault(c => c.An == an) ?? throw new BizError(-9201, $"客户账号不存在: {an}");

    // ---- 11032 funds: figures from holdings and last prices ----

    record Fig(Customer C, decimal Fpl, decimal PlTotal, decimal Umg, decimal Balance, decimal Albe, decimal Fmg, decimal Risk);

    Fig Figures(Customer cu)
    {
        decimal fpl = 0, umg = 0, rate = cu.MgRate ?? D.Settings.MarginRate;
        foreach (var h in cu.Holdings)
        {
            var c = Ct(h.CtId); if (c == null) continue;
            fpl += (c.N - h.HdPrice) * h.Qty * c.AeUnit * (h.BsFlag == 1 ? 1 : -1);
            umg += h.HdPrice * h.Qty * c.AeUnit * rate;
        }
        decimal balance = cu.Pvbe + cu.Atin - cu.Atout + cu.Pl + fpl - cu.Charge - cu.Deferred;
        decimal risk = umg > 0 ? R4(balance / umg) : 99.99m;
        return new Fig(cu, R2(fpl), R2(cu.Pl + fpl), R2(umg), R2(balance), R2(balance - cu.Atlock), R2(balance - umg - cu.Fzmg - cu.Fzce), risk);
    }

    JsonObject Funds(JsonObject bd)
    {
        string num = (J.Str(bd["num"]) ?? "").Trim(), an = (J.Str(bd["an"]) ?? "").Trim();
        int rflag = (int)(J.Long(bd["rflag"]) ?? 0), sfield = (int)(J.Long(bd["sfield"]) ?? 0), sdir = (int)(J.Long(bd["sdirection"]) ?? 0);
        decimal rvalue = J.Dec(bd["rvalue"]) ?? -1;
        var rows = D.Customers.Select(Figures)
            .Where(f => num == "" || f.C.Num.Contains(num, StringComparison.OrdinalIgnoreCase))
            .Where(f => an == "" || f.C.An.Contains(an, StringComparison.OrdinalIgnoreCase));
        if (rvalue >= 0 && rflag is >= 1 and <= 5)
        {
            decimal rv = R4(rvalue);
            rows = rows.Where(f => rflag switch { 1 => f.Risk > rv, 2 => f.Risk == rv, 3 => f.Risk < rv, 4 => f.Risk >= rv, _ => f.Risk <= rv });
        }
        Func<Fig, decimal> key = sfield switch
        {
            1 => f => f.Risk, 2 => f => f.Balance, 3 => f => f.Fpl, 4 => f => f.C.Pl, 5 => f => f.Umg,
            6 => f => f.C.Charge, 7 => f => f.PlTotal, 8 => f => f.C.Atin, 9 => f => f.C.Atout, _ => null,
        };
        var list = rows.ToList();
        if (key != null) list = (sdir == 2 ? list.OrderByDescending(key) : list.OrderBy(key)).ThenBy(f => f.C.An, StringComparer.Ordinal).ToList();
        var (pageRows, pg) = Page(list, bd);
        return new JsonObject { ["mr"] = new JsonArray(pageRows.Select(FundsJson).ToArray()), ["pg"] = pg };
    }

    static (List<T>, JsonObject) Page<T>(List<T> all, JsonObject bd)
    {
        int pecount = (int)(J.Long(bd["pecount"]) ?? 100); if (pecount <= 0) pecount = 100;
        int page = (int)(J.Long(bd["page"]) ?? 0);
        int last = Math.Max(0, (all.Count - 1) / pecount);
        page = Math.Clamp(page, 0, last);
        return (all.Skip(page * pecount).Take(pecount).ToList(), new JsonObject { ["page"] = page, ["pecount"] = pecount, ["tlcount"] = all.Count });
    }

    // ---- 12211 forced close ----

    JsonObject ForceClose(JsonObject bd, out List<string> frames)
    {
        var cu = CustomerOf(J.Str(bd["an"]));
        var c = Ct(J.Long(bd["ctid"]) ?? -1) ?? throw new BizError(-9202, "合约不存在");
        int type = (int)(J.Long(bd["type"]) ?? 0);
        decimal qty = J.Dec(bd["orqty"]) ?? 0, price = J.Dec(bd["orprice"]) ?? 0;
        if (type is < 1 or > 3) throw new BizError(-9203, "强平类型错误");
        if (qty <= 0) throw new BizError(-9204, "强平数量必须大于0");
        if (price <= 0) throw new BizError(-9205, "强平价格必须大于0");
        if (MtStatus != 5) throw new BizError(-9206, "非交易时间，不能强平");
        // type 2 closes longs (bsflag 1), 1 closes shorts (bsflag 2), 3 both
        var sides = type switch { 2 => new[] { 1 }, 1 => new[] { 2 }, _ => new[] { 1, 2 } };
        foreach (int side in sides)
        {
            decimal avail = cu.Holdings.Where(h => h.CtId == c.Id && h.BsFlag == side).Sum(h => h.Qty - h.FzQty);
            if (qty > avail) throw new BizError(-9204, $"强平数量超过可平数量({F(avail)})");
        }
        foreach (int side in sides)
        {
            decimal left = qty;
            foreach (var h in cu.Holdings.Where(h => h.CtId == c.Id && h.BsFlag == side).OrderBy(h => h.OnTime, StringComparer.Ordinal).ThenBy(h => h.Hdno, StringComparer.Ordinal).ToList())
            {
                if (left <= 0) break;
                decimal q = Math.Min(left, h.Qty - h.FzQty); if (q <= 0) continue;
                cu.Pl += R2((price - h.HdPrice) * q * c.AeUnit * (side == 1 ? 1 : -1));
                h.Qty -= q; left -= q;
                if (h.Qty <= 0) cu.Holdings.Remove(h);
            }
        }
        Trade(c, price, qty * sides.Length, type == 2 ? 7 : type == 1 ? 2 : 4);   // 多平 / 空平 / 双平
        frames = TradeFrames(new[] { c });
        return new JsonObject();
    }

    // 12203
    JsonObject ChangePassword(JsonObject bd, Session s)
    {
        var a = D.Accounts.First(x => x.An == s.An);
        string opwd = (J.Str(bd["opwd"]) ?? "").ToUpperInvariant(), npwd = (J.Str(bd["npwd"]) ?? "").ToUpperInvariant();
        if ((J.Str(bd["pwdty"]) ?? "1") != "1") throw new BizError(-9401, "不支持的密码类型");
        if (opwd != a.PwdHash) throw new BizError(-9402, "原密码错误");
        if (npwd.Length != 32 || !npwd.All(Uri.IsHexDigit)) throw new BizError(-9403, "新密码格式错误");
        a.PwdHash = npwd;
        return new JsonObject();
    }

    // 11033 / 11035
    JsonObject Online(JsonObject bd)
    {
        string an = (J.Str(bd["an"]) ?? "").Trim();
        int antype = (int)(J.Long(bd["antype"]) ?? -1), setype = (int)(J.Long(bd["setype"]) ?? -1);
        var list = sessions.Values.Where(x => x.Live)
            .Where(x => an == "" || x.An.Contains(an, StringComparison.OrdinalIgnoreCase))
            .Where(x => antype < 0 || x.AnType == antype).Where(x => setype < 0 || x.SeType == setype)
            .OrderByDescending(x => x.LoginTime).ToList();
        var (rows, pg) = Page(list, bd);
        return new JsonObject
        {
            ["mr"] = new JsonArray(rows.Select(x => (JsonNode)new JsonObject { ["an"] = x.An, ["cname"] = x.CName, ["antype"] = x.AnType, ["setype"] = x.SeType, ["ip"] = x.Ip, ["time"] = x.LoginTime.ToString(TimeFmt, Inv) }).ToArray()),
            ["pg"] = pg,
        };
    }

    static bool AtOrAfter(string time, string since) =>
        string.IsNullOrEmpty(since) || !DateTime.TryParse(since, Inv, DateTimeStyles.None, out var d) || DateTime.ParseExact(time, TimeFmt, Inv) >= d;

    // 19002
    JsonObject StorageOrders(JsonObject bd)
    {
        long rcid = J.Long(bd["rcid"]) ?? D.Did;
        string stdate = J.Str(bd["stdate"]);
        long? bsflag = J.Long(bd["bsflag"]); decimal qty = J.Dec(bd["qty"]) ?? 0;
        var list = rcid != D.Did ? new List<StorageOrder>() : D.StorageOrders
            .Where(o => AtOrAfter(o.Time, stdate))
            .Where(o => bsflag is not (1 or 2) || o.BsFlag == bsflag)
            .Where(o => qty <= 0 || o.Qty >= qty)
            .OrderByDescending(o => o.Time, StringComparer.Ordinal).ThenByDescending(o => o.Id).ToList();
        var (rows, pg) = Page(list, bd);
        return new JsonObject { ["lst"] = new JsonArray(rows.Select(OrderJson).ToArray()), ["pg"] = pg };
    }

    // 19003
    JsonObject ApplySchedule(JsonObject bd, Session s)
    {
        long ioid = J.Long(bd["ioid"]) ?? -1;
        decimal qty = J.Dec(bd["qty"]) ?? 0, fee = J.Dec(bd["fee"]) ?? 0;
        int type = (int)(J.Long(bd["type"]) ?? 2);
        var o = D.StorageOrders.FirstOrDefault(x => x.Id == ioid) ?? throw new BizError(-9301, "出入库单不存在");
        if (qty <= 0) throw new BizError(-9302, "排期数量必须大于0");
        if (qty > o.Qty - o.FreezeQty) throw new BizError(-9302, $"排期数量超过可排期数量({F(o.Qty - o.FreezeQty)})");
        if (fee <= 0) throw new BizError(-9303, "价格必须大于0");
        if (type is not (1 or 2)) throw new BizError(-9304, "排期类型错误");
        o.FreezeQty += qty;
        // intervaldays, days and the start are not in the request: stand-in defaults
        var st = DateTime.ParseExact(o.Time, TimeFmt, Inv).Date;
        if (st <= DateTime.Today) st = DateTime.Today.AddDays(1);
        var sc = new Schedule { Sdid = nextSdid++, CtId = o.CtId, BsFlag = o.BsFlag, Qty = qty, Fee = fee, IntervalDays = 1, Days = qty >= 3 ? 3 : 1, StTime = st.ToString(TimeFmt, Inv), Status = 1 };
        BuildDetails(sc);
        D.Schedules.Add(sc);
        return new JsonObject { ["sdid"] = sc.Sdid };
    }

    // 19004
    JsonObject Schedules(JsonObject bd)
    {
        long rcid = J.Long(bd["rcid"]) ?? D.Did;
        long? ctid = J.Long(bd["ctid"]), status = J.Long(bd["status"]), interval = J.Long(bd["daysinterval"]), days = J.Long(bd["days"]);
        string stdate = J.Str(bd["stdate"]);
        var list = rcid != D.Did ? new List<Schedule>() : D.Schedules
            .Where(x => ctid is null or <= 0 || x.CtId == ctid)
            .Where(x => status is null or <= 0 || x.Status == status)
            .Where(x => interval is null || x.IntervalDays == interval)
            .Where(x => days is null || x.Days == days)
            .Where(x => AtOrAfter(x.StTime, stdate))
            .OrderByDescending(x => x.StTime, StringComparer.Ordinal).ThenByDescending(x => x.Sdid).ToList();
        var (rows, pg) = Page(list, bd);
        return new JsonObject { ["lst"] = new JsonArray(rows.Select(ScheduleJson).ToArray()), ["pg"] = pg };
    }

    // 19006
    JsonObject ScheduleDetails(JsonObject bd)
    {
        long sdid = J.Long(bd["sdid"]) ?? -1;
        var sc = D.Schedules.FirstOrDefault(x => x.Sdid == sdid);
        var rows = sc == null ? new List<ScheduleDetail>() : sc.Details.OrderByDescending(d => d.Time, StringComparer.Ordinal).ToList();
        string name = Ct(sc?.CtId ?? -1)?.Name ?? "";
        return new JsonObject
        {
            ["lst"] = new JsonArray(rows.Select(d => (JsonNode)new JsonObject { ["id"] = d.Id, ["sdid"] = d.Sdid, ["ctid"] = d.CtId, ["bsflag"] = d.BsFlag, ["ctname"] = name, ["qty"] = d.Qty, ["fee"] = d.Fee, ["time"] = d.Time }).ToArray()),
        };
    }

    // ---- rows (keys in the same order in every row, no nulls) ----

    static JsonNode ContractJson(Contract c) => new JsonObject
    {
        ["id"] = c.Id, ["symbol"] = c.Symbol, ["name"] = c.Name, ["scale"] = c.Scale, ["aeunit"] = c.AeUnit, ["spunit"] = c.SpUnit,
        ["testatus"] = c.TeStatus, ["sworder"] = c.SwOrder, ["fenumber"] = c.FeNumber, ["qtunit"] = c.QtUnit,
    };

    static JsonObject QuoteJson(Tick t) => new()
    {
        ["id"] = t.Id, ["h"] = t.H, ["l"] = t.L, ["n"] = t.N, ["v"] = t.V, ["cv"] = t.Cv, ["tr"] = t.Tr, ["hv"] = t.Hv,
        ["qt"] = t.Qt.ToString(TimeFmt, Inv), ["o"] = t.O, ["ycp"] = t.Ycp, ["yrp"] = t.Yrp, ["type"] = t.Type,
    };

    static JsonObject DepthJson(Contract c) => new()
    {
        ["ctid"] = c.Id,
        ["s"] = new JsonArray(c.Depth.S.Select(x => (JsonNode)new JsonObject { ["p"] = x.P, ["q"] = x.Q }).ToArray()),
        ["b"] = new JsonArray(c.Depth.B.Select(x => (JsonNode)new JsonObject { ["p"] = x.P, ["q"] = x.Q }).ToArray()),
    };

    static JsonNode FundsJson(Fig f) => new JsonObject
    {
        ["num"] = f.C.Num, ["an"] = f.C.An, ["cname"] = f.C.CName, ["pvbe"] = R2(f.C.Pvbe), ["fmg"] = f.Fmg, ["umg"] = f.Umg,
        ["fzmg"] = R2(f.C.Fzmg), ["charge"] = R2(f.C.Charge), ["fzce"] = R2(f.C.Fzce), ["pl"] = R2(f.C.Pl), ["fpl"] = f.Fpl,
        ["pltotal"] = f.PlTotal, ["deferred"] = R2(f.C.Deferred), ["atin"] = R2(f.C.Atin), ["atout"] = R2(f.C.Atout),
        ["credit"] = R2(f.C.Credit), ["atlock"] = R2(f.C.Atlock), ["balance"] = f.Balance, ["albe"] = f.Albe, ["risk"] = f.Risk,
        ["rksp1"] = R4(f.C.Rksp1), ["rksp2"] = R4(f.C.Rksp2),
    };

    JsonNode HoldingJson(Holding h)
    {
        int held = Math.Max(0, (DateTime.Today - DateTime.ParseExact(h.OnTime, TimeFmt, Inv).Date).Days);
        return new JsonObject
        {
            ["hdno"] = h.Hdno, ["ctid"] = h.CtId, ["ctorname"] = Ct(h.CtId)?.Name ?? "", ["bsflag"] = h.BsFlag, ["qty"] = h.Qty,
            ["fzqty"] = h.FzQty, ["opprice"] = h.OpPrice, ["hdprice"] = h.HdPrice, ["ontime"] = h.OnTime, ["hddays"] = held,
            ["rndays"] = Math.Max(0, D.Settings.HoldDays - held), ["oracc"] = h.Oracc,
        };
    }

    JsonNode OrderJson(StorageOrder o) => new JsonObject
    {
        ["id"] = o.Id, ["did"] = o.Did, ["rcid"] = D.Did, ["dcode"] = o.DCode, ["dname"] = o.DName, ["dcateid"] = o.DCateId,
        ["ctid"] = o.CtId, ["ctname"] = Ct(o.CtId)?.Name ?? "", ["bsflag"] = o.BsFlag, ["qty"] = o.Qty, ["freezeqty"] = o.FreezeQty,
        ["price"] = o.Price, ["time"] = o.Time,
    };

    JsonNode ScheduleJson(Schedule s) => new JsonObject
    {
        ["sdid"] = s.Sdid, ["ctid"] = s.CtId, ["ctname"] = Ct(s.CtId)?.Name ?? "", ["qty"] = s.Qty, ["fee"] = s.Fee,
        ["intervaldays"] = s.IntervalDays, ["days"] = s.Days, ["sttime"] = s.StTime, ["edtime"] = s.EdTime, ["status"] = s.Status,
    };
}

/// <summary>Small readers for request values: numbers may come as numbers or numeric strings.</summary>
static class J
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    public static JsonObject Obj(JsonNode n) => n as JsonObject ?? new JsonObject();
    public static string Str(JsonNode n) => n is JsonValue v ? (v.TryGetValue<string>(out var s) ? s : v.ToJsonString()) : null;
    public static decimal? Dec(JsonNode n)
    {
        if (n is not JsonValue v) return null;
        if (v.TryGetValue<decimal>(out var d)) return d;
        return v.TryGetValue<string>(out var s) && decimal.TryParse(s, NumberStyles.Float, Inv, out d) ? d : null;
    }
    public static long? Long(JsonNode n) => Dec(n) is decimal d ? (long)decimal.Truncate(d) : null;
}

static class Json
{
    static readonly JsonSerializerOptions Opts = new() { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    public static string Text(JsonNode n) => n.ToJsonString(Opts);
}
