// Stand-in for the game's server (not the real server): an HttpListener on 127.0.0.1 that answers the
// client's /index.php/api/... calls from one in-memory player seeded from data.json.
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Web;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using var server = Server.Start(args.Length > 0 ? int.Parse(args[0]) : 8787);
            Console.WriteLine(server.ApiHead);
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
        }
    }

    public sealed class Server : IDisposable
    {
        // 客户端 AppService.makeRequestContentMcode 里的盐
        const string Salt = "REQUEST_MCODE_SALT_PLACEHOLDER";
        static readonly JsonSerializerOptions Opt = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly HttpListener _listener = new();
        readonly JsonObject _seedPlayer;

        public int Port { get; }
        public string ApiHead => $"http://127.0.0.1:{Port}/index.php";
        public JsonObject State { get; }

        Server(int port, JsonObject state)
        {
            Port = port;
            State = state;
            _seedPlayer = state["player"].DeepClone().AsObject();
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            _ = Loop();
        }

        public static Server Start(int port = 0, string dataPath = null)
        {
            dataPath ??= Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "data.json");
            var state = JsonNode.Parse(File.ReadAllText(dataPath)).AsObject();
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            return new Server(port, state);
        }

        public void Dispose()
        {
            if (_listener.IsListening) _listener.Stop();
            _listener.Close();
        }

        async Task Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext c;
                try { c = await _listener.GetContextAsync(); } catch { return; }
                _ = Task.Run(() => Handle(c));
            }
        }

        void Handle(HttpListenerContext c)
        {
            JsonObject reply;
            try
            {
                var q = HttpUtility.ParseQueryString(c.Request.Url.Query);
                if (c.Request.HasEntityBody)
                {
                    using var r = new StreamReader(c.Request.InputStream, Encoding.UTF8);
                    var form = HttpUtility.ParseQueryString(r.ReadToEnd());
                    foreach (string k in form) if (k != null) q[k] = form[k];
                }
                string path = c.Request.Url.AbsolutePath;
                int i = path.IndexOf("/api/", StringComparison.Ordinal);
                lock (State) reply = Api(i < 0 ? "" : path[(i + 5)..], q);
            }
            catch (Stop s) { reply = s.Body; }
            catch (Exception e) { reply = Err(e.Message); }
            try
            {
                var b = Encoding.UTF8.GetBytes(reply.ToJsonString(Opt));
                c.Response.ContentType = "application/json; charset=utf-8";
                c.Response.ContentLength64 = b.Length;
                c.Response.OutputStream.Write(b);
                c.Response.Close();
            }
            catch (Exception) { }
        }

        // ---------- JSON helpers ----------
        sealed class Stop : Exception { public readonly JsonObject Body; public Stop(JsonObject b) { Body = b; } }

        static string S(JsonNode n, string k) => n?[k]?.ToString() ?? "";
        static int I(JsonNode n, string k) =>
            int.TryParse(S(n, k), out var i) ? i : double.TryParse(S(n, k), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? (int)d : 0;
        static void Add(JsonNode n, string k, int d) => n[k] = I(n, k) + d;
        static JsonArray A(JsonNode n, string k) => n[k] as JsonArray ?? (JsonArray)(n[k] = new JsonArray());
        static JsonObject Find(JsonNode arr, string k, string v) =>
            v == "" ? null : (arr as JsonArray)?.FirstOrDefault(x => S(x, k) == v) as JsonObject;
        static JsonNode Own(JsonNode n) => n?.Parent == null ? n : n.DeepClone();
        static JsonArray L(IEnumerable<JsonNode> xs) => new(xs.Where(x => x != null).Select(Own).ToArray());
        static JsonArray L(params JsonNode[] xs) => L((IEnumerable<JsonNode>)xs);

        // 由 键,值,键,值... 组成对象；值为 null 的键省略
        static JsonObject O(params object[] kv)
        {
            var o = new JsonObject();
            for (int i = 0; i < kv.Length; i += 2)
                if (kv[i + 1] != null)
                    o[(string)kv[i]] = kv[i + 1] switch
                    {
                        JsonNode n => Own(n),
                        int x => JsonValue.Create(x),
                        bool b => JsonValue.Create(b),
                        var v => JsonValue.Create(v.ToString()),
                    };
            return o;
        }

        static JsonObject Ok(JsonObject data) => new() { ["stat"] = "1", ["msg"] = "", ["data"] = data };
        static JsonObject Err(string msg, JsonObject data = null) => new() { ["stat"] = "0", ["msg"] = msg, ["data"] = data ?? new JsonObject() };
        static void Need(bool ok, string msg) { if (!ok) throw new Stop(Err(msg)); }
        static string Md5(string s) => Convert.ToHexStringLower(MD5.HashData(Encoding.ASCII.GetBytes(s)));
        static string Now => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        // ---------- state ----------
        JsonObject P => State["player"].AsObject();
        JsonObject U => P["userInfo"].AsObject();
        string Me => S(U, "id");
        JsonArray Shop(string list) => A(State["shop"], list);
        JsonObject ShopCar(string pk) => Find(Shop("cars"), "pk", pk);
        JsonObject Car(string id) => Find(A(P, "cars"), "id", id);
        JsonObject CurCar() => Car(S(U, "curCarId")) ?? A(P, "cars").FirstOrDefault() as JsonObject;
        JsonObject Match(string id) => Find(A(State, "matches"), "id", id);
        IEnumerable<JsonNode> FubenSons() => A(State["fuben"], "list").SelectMany(c => c["sons"] as JsonArray ?? new JsonArray());
        string NewId() { Add(State, "seq", 1); return S(State, "seq"); }

        void Refuse(string action, string msg) => throw new Stop(Ok(O("action", action, "msg", msg, "userInfo", U)));

        // 按标价扣金币/钻石，不够则整单拒绝
        void Pay(int gold, int gem)
        {
            if (gold > I(U, "gold")) Refuse("no_gold", "金币不足");
            if (gem > I(U, "gem")) Refuse("no_gem", "钻石不足");
            Add(U, "gold", -gold);
            Add(U, "gem", -gem);
        }

        static void LoginExpired() => throw new Stop(Err("登录已过期，请重新登录", O("action", "loginExpired", "msg", "登录已过期，请重新登录")));
        void CheckToken(string token) { if (token != "" && token != S(P, "token")) LoginExpired(); }

        // 新设备号：换成一个新的游客（未用过的种子玩家直接分给它）
        void NewGuest(string udid)
        {
            if (S(P, "udid") != "" || S(P, "token") != "")
            {
                var p = _seedPlayer.DeepClone().AsObject();
                p["userInfo"]["id"] = NewId();
                State["player"] = p;
            }
            P["udid"] = udid;
            P["token"] = Md5(udid + "_" + NewId());
        }

        // 发放奖励，返回 userResList 的一项（金币/钻石/体力返回 null）
        JsonObject Grant(string type, string pk, int n)
        {
            switch (type)
            {
                case "gold": case "gem": case "tili":
                    Add(U, type, n);
                    return null;
                case "prop":
                {
                    var p = Find(A(P, "props"), "pk", pk);
                    if (p == null) A(P, "props").Add(p = O("id", NewId(), "pk", pk, "name", S(Find(Shop("props"), "pk", pk), "name"), "num", 0));
                    Add(p, "num", n);
                    return O("type", "prop", "propInfo", p);
                }
                case "carparts":
                {
                    var p = Find(A(P, "carparts"), "carPk", pk);
                    if (p == null)
                        A(P, "carparts").Add(p = O("id", NewId(), "carPk", pk, "num", 0,
                            "carpartsInfo", O("id", pk, "carPk", pk, "name", S(ShopCar(pk)?["carInfo"], "name"), "pic", pk)));
                    Add(p, "num", n);
                    return O("type", "carparts", "carpartsInfo", p);
                }
                case "car":
                {
                    if (Find(A(P, "cars"), "pk", pk) != null) return Grant("carparts", pk, n); // 已有此车：折成零件
                    var tpl = ShopCar(pk) ?? Find(State["carpartsShop"], "carPk", pk);
                    Need(tpl != null, "未知车辆 " + pk);
                    var car = tpl["carInfo"].DeepClone().AsObject();
                    car["id"] = NewId();
                    A(P, "cars").Add(car);
                    return O("type", "car", "carInfo", car);
                }
                case "copilot":
                {
                    var s = Find(Shop("copilots"), "pk", pk);
                    Need(s?["copilotInfo"] != null, "未知副驾 " + pk);
                    var c = O("id", NewId(), "pk", pk, "name", S(s, "name"), "carId", "", "carPk", "", "copilotInfo", s["copilotInfo"]);
                    A(P, "copilots").Add(c);
                    return O("type", "copilot", "copilotInfo", c);
                }
            }
            throw new Stop(Err("未知奖励类型 " + type));
        }

        // 抽奖/首充奖励的 prize* 字段
        static object[] Prizes(List<(JsonNode g, JsonObject r)> l)
        {
            JsonArray Of(string t, string k) => L(l.Where(x => S(x.r, "type") == t).Select(x => x.r[k]));
            string Sum(string t) => l.Where(x => S(x.g, "type") == t).Sum(x => I(x.g, "num")).ToString();
            var cars = Of("car", "carInfo");
            var copilots = Of("copilot", "copilotInfo");
            var parts = Of("carparts", "carpartsInfo");
            return new object[] { "prizeGoldNum", Sum("gold"), "prizeGemNum", Sum("gem"), "prizeCarNum", cars.Count.ToString(), "prizeCarList", cars,
                "prizeCopilotNum", copilots.Count.ToString(), "prizeCopilotList", copilots, "prizeCarpartsNum", parts.Count.ToString(), "prizeCarpartsList", parts };
        }

        // 车辆属性随等级变化 d 级
        void Step(JsonNode prop, int d)
        {
            var step = State["carLevel"]["step"];
            foreach (var kv in step.AsObject()) Add(prop, kv.Key, I(step, kv.Key) * d);
            Add(prop, "level", d);
        }

        // 三种成绩上传共用：info = Base64(JSON)，infoMcode = md5(md5(盐 + info))
        JsonObject Info(NameValueCollection q)
        {
            string info = (q["info"] ?? "").Replace(' ', '+'), mcode = q["infoMcode"] ?? "";
            Need(info != "" && Md5(Md5(Salt + info)) == mcode, "数据校验失败");
            var j = JsonNode.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(info))).AsObject();
            CheckToken(S(j, "userToken"));
            return j;
        }

        // RESULT：加上报的金币和经验，经验够了就升级（每级 levelJingyan 经验）；比赛里用掉的道具扣掉，新的数量放在 userResList 里
        JsonObject Result(JsonObject inf, int jingyan, params object[] more)
        {
            var res = new JsonArray();
            foreach (var used in inf["usedPropList"] as JsonArray ?? new JsonArray())
            {
                var p = Find(A(P, "props"), "pk", S(used, "pk"));
                if (p == null) continue;
                p["num"] = Math.Max(0, I(p, "num") - I(used, "num"));
                res.Add(O("type", "prop", "propInfo", p));
            }
            int gold = I(inf, "gold"), lv = I(U, "level"), per = I(State, "levelJingyan");
            Add(U, "gold", gold);
            Add(U, "jingyan", jingyan);
            while (per > 0 && I(U, "jingyan") >= I(U, "level") * per) Add(U, "level", 1);
            if (per > 0) { U["curLevelJingyan"] = (I(U, "level") - 1) * per; U["nextLevelJingyan"] = I(U, "level") * per; }
            return Ok(O(new object[] { "action", "", "msg", "", "gold", gold, "gem", 0, "jingyan", jingyan, "changeLevel", I(U, "level") - lv,
                "fenshu", I(inf, "fenshu"), "isFinishTask", "N", "goodList", new JsonArray(), "userInfo", U, "userResList", res }.Concat(more).ToArray()));
        }

        // 体力低于上限时每 tiliGrowTime 秒长 1 点；tiliLeaveTime 是离下一点的秒数 (客户端 TopUserInfoPanelController.updateTili 按它倒计时)
        void Tili()
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), grow = Math.Max(1, I(U, "tiliGrowTime"));
            long since = P["tiliTime"] == null ? now : (long)P["tiliTime"], n = (now - since) / grow;
            U["tili"] = (int)Math.Min(Math.Max(I(U, "tili"), I(U, "maxTili")), I(U, "tili") + n);
            bool full = I(U, "tili") >= I(U, "maxTili");
            P["tiliTime"] = full ? null : since + n * grow;
            U["tiliLeaveTime"] = full ? 0 : (int)(grow - (now - since - n * grow));
        }

        JsonObject Fill(NameValueCollection q, string prefix, string idKey, string table)
        {
            string R(string k) => q[k] ?? "";
            var prices = S(State["difficulty"], table).Split(',');
            int n = Math.Max(1, int.TryParse(R("buy_num"), out var b) ? b : 1), price = int.Parse(prices[(n - 1) % prices.Length]);
            Pay(0, price);
            return Ok(O("userInfo", U, "buyNum", n, "gem", price, "mcode", Md5(prefix + R("user_id") + R(idKey) + R("buy_num") + R("gem")),
                "action", "", "msg", "", idKey == "group_id" ? "groupId" : "matchId", R(idKey)));
        }

        JsonObject MatchUser(JsonObject inf)
        {
            var car = Car(S(inf, "userCarId")) ?? CurCar();
            var copilot = A(P, "copilots").FirstOrDefault(c => S(c, "carId") == S(car, "id"));
            return O("userId", Me, "userName", S(U, "name"), "userLevel", I(U, "level"), "worldPaiming", "0", "userBestScore", "0",
                "userUseTime", "0", "userScore", 0, "stat", "1", "carInfo", car, "copilotInfo", copilot?["copilotInfo"]);
        }

        JsonArray Ranks(string gid)
        {
            var l = A(State["rallyRanks"], gid).Select(x => x.DeepClone().AsObject()).OrderByDescending(x => I(x, "fenshu")).ToList();
            for (int i = 0; i < l.Count; i++) l[i]["paiming"] = i + 1;
            return L(l);
        }

        // ---------- the API ----------
        JsonObject Api(string api, NameValueCollection q)
        {
            string R(string k) => q[k] ?? "";
            int RI(string k) => int.TryParse(R(k), out var i) ? i : 0;
            JsonObject Item(string list)
            {
                var it = Find(Shop(list), "id", R("id")) ?? Find(Shop(list), "pk", R("pk"));
                Need(it != null, "商品不存在");
                return it;
            }
            JsonObject MyCar()
            {
                var car = Car(R("car_id"));
                Need(car != null, "车辆不存在");
                return car;
            }
            JsonObject MyMatch(string id)
            {
                var m = Match(id);
                Need(m != null, "比赛不存在");
                return m;
            }
            IEnumerable<JsonNode> Matches(Func<JsonNode, bool> f) => A(State, "matches").Where(f);
            bool Mine(JsonNode m) => S(m["createInfo"], "userId") == Me || S(m["joinInfo"], "userId") == Me;

            if (api is not ("user/checkUser" or "user/userRegister" or "user/userLogin")) CheckToken(R("user_token"));
            Tili();

            switch (api)
            {
                // ----- user -----
                case "user/checkUser":
                {
                    string uid = R("user_id") == "default" ? "" : R("user_id");
                    if (uid != "" || R("user_token") != "")
                    {
                        if (uid != Me || R("user_token") != S(P, "token")) LoginExpired();
                    }
                    else
                    {
                        Need(R("udid") != "", "缺少设备号");
                        if (R("udid") != S(P, "udid")) NewGuest(R("udid"));
                        if (R("udid").EndsWith("_test") && S(U, "name") == "") U["name"] = "test_" + Me;   // QA 测试用户: 直接有名字
                    }
                    bool named = S(U, "name") != "";
                    JsonObject present = null;
                    string today = DateTime.Today.ToString("yyyy-MM-dd");
                    if (named && S(P, "giftDay") != today)
                    {
                        present = O("oldGold", I(U, "gold"), "oldGem", I(U, "gem"), "otherList", new JsonArray(), "day", O("list", State["dailyGift"]));
                        foreach (var g in A(State, "dailyGift")) { Add(U, "gold", I(g, "gold")); Add(U, "gem", I(g, "gem")); }
                        P["giftDay"] = today;
                    }
                    return Ok(O("action", named ? "" : "setUserInfo", "url", "", "msg", "", "dtime", Now, "userInfo", U, "userCarInfo", CurCar(),
                        "token", S(P, "token"), "hasAccout", S(P, "loginName") != "" ? "Y" : "N", "presentation", present,
                        "showFirstPay", S(P, "showFirstPay"),
                        "dataVersion", O("shopGem", "1", "shopTili", "1", "shopGold", "1", "shopCar", "1", "fuben", S(State["fuben"], "skey"))));
                }
                case "user/synUserInfo":
                    return Ok(O("userInfo", U, "action", "", "url", "", "msg", ""));
                case "user/setUserInfo":
                    Need(R("name").Trim() != "", "名字不能为空");
                    U["name"] = R("name").Trim();
                    return Ok(O("action", "", "dtime", Now, "userInfo", U, "userCarInfo", CurCar()));
                case "user/userRegister":
                {
                    Need(R("login_name") != "" && R("login_pwd") != "", "用户名和密码不能为空");
                    bool mine = S(P, "token") != "" && R("user_id") == Me && R("user_token") == S(P, "token");
                    if (!mine || S(P, "loginName") != "") NewGuest(R("udid"));
                    P["loginName"] = R("login_name");
                    P["loginPwd"] = R("login_pwd");
                    return Ok(O("userInfo", U, "token", S(P, "token")));
                }
                case "user/userLogin":
                    Need(R("login_name") != "" && R("login_name") == S(P, "loginName") && R("login_pwd") == S(P, "loginPwd"), "用户名或密码错误");
                    if (R("udid") != "") P["udid"] = R("udid");
                    return Ok(O("userInfo", U, "token", S(P, "token")));
                case "user/userResList":
                    return Ok(O("carList", P["cars"], "copilotList", P["copilots"], "carpartsList", P["carparts"], "propList", P["props"]));
                case "user/carList":
                    return Ok(O("list", P["cars"]));
                case "user/getDifficultyRate":
                    return Ok(State["difficulty"].DeepClone().AsObject());
                case "user/getNoRewardPrizeList":
                    return Ok(A(P, "prizes").Count > 0 ? O("list", P["prizes"]) : O());   // 没有奖励时不带 list: 客户端只在有 list 时弹出列表
                case "user/rewardPrizes":
                {
                    var prizes = A(P, "prizes");
                    Need(prizes.Count > 0, "没有可领取的奖励");
                    var res = prizes.SelectMany(p => A(p, "goodList")).ToList().Select(g => (JsonNode)Grant(S(g, "type"), S(g, "pk"), I(g, "num"))).ToList();
                    prizes.Clear();
                    return Ok(O("userInfo", U, "userResList", L(res)));
                }
                case "user/rewardFirstPay":
                {
                    Need(S(P, "showFirstPay") == "2", "尚未完成首次充值");
                    var l = A(State, "firstPayPrize").Select(g => (g, Grant(S(g, "type"), S(g, "pk"), I(g, "num")))).ToList();
                    P["showFirstPay"] = "0";
                    return Ok(O("userInfo", U, "userResList", L(l.Select(x => (JsonNode)x.Item2)), "prizeListInfo", O(Prizes(l))));
                }

                // ----- cars -----
                case "user/updateUserCarLevel":
                {
                    var car = MyCar();
                    int d = RI("value") - I(car, "level");
                    Need(d > 0 && RI("value") <= I(car, "maxLevel"), "车辆等级已满");
                    var cost = State["carLevel"]["cost"];
                    Pay(I(cost, "gold") * d, I(cost, "gem") * d);
                    Step(car["property"], d);
                    Add(car, "level", d);
                    return Ok(O("action", "", "msg", "", "userInfo", U, "carInfo", car, "userResList", new JsonArray()));
                }
                case "user/updateUserCarGaizhuangLevel":
                {
                    var car = MyCar();
                    int d = RI("value") - I(car, "gaizhuangLevel");
                    Need(d > 0 && RI("value") <= 3, "改装等级已满"); // 改装 0~3 级
                    var cost = State["carLevel"]["gaizhuangCost"];
                    var part = Find(A(P, "carparts"), "carPk", S(car, "pk"));
                    if (I(part, "num") < I(cost, "carparts") * d) Refuse("no_carparts", "零件不足");
                    Pay(I(cost, "gold") * d, I(cost, "gem") * d);
                    var res = new JsonArray();
                    if (part != null && I(cost, "carparts") > 0)
                    {
                        Add(part, "num", -I(cost, "carparts") * d);
                        res.Add(O("type", "carparts", "carpartsInfo", part));
                    }
                    car["gaizhuangLevel"] = RI("value");
                    return Ok(O("action", "", "msg", "", "userInfo", U, "carInfo", car, "userResList", res));
                }
                case "user/updateUserCarProperty":
                {
                    var car = MyCar();
                    string f = R("type") switch { "hp_level" => "hpLevel", "speed_level" => "speedLevel", "attack_level" => "attackLevel", _ => null };
                    Need(f != null, "参数错误");
                    car[f] = RI("value");
                    return Ok(O("action", "", "msg", "", "userInfo", U, "carInfo", car));
                }
                case "user/resetUserCarLevel":
                {
                    var car = MyCar();
                    int d = I(car, "minLevel") - I(car, "level");
                    Step(car["property"], d);
                    Add(car, "level", d);
                    car["gaizhuangLevel"] = 0;
                    return Ok(O("action", "", "msg", "", "userInfo", U, "carInfo", car));
                }
                case "user/changeCurCar":
                {
                    var car = MyCar();
                    U["curCarId"] = S(car, "id");
                    return Ok(O("curCarId", RI("car_id"), "userCarInfo", car));
                }
                case "game/getCarUpLevelInfo":
                {
                    var car = Find(A(P, "cars"), "pk", R("car_pk")) ?? ShopCar(R("car_pk"))?["carInfo"];
                    Need(car != null, "车辆不存在");
                    var next = car["property"].DeepClone();
                    Step(next, 1);
                    return Ok(O("action", "", "msg", "", "nextLevelCarProperty", next, "nextLevelCost", State["carLevel"]["cost"],
                        "gaizhuangCost", State["carLevel"]["gaizhuangCost"]));
                }

                // ----- shop -----
                case "shop/carList":
                    return Ok(O("list", Shop("cars")));
                case "shop/carBuy":
                {
                    var it = Find(Shop("cars"), "id", R("car_id"));
                    Need(it?["carInfo"] != null && it["toyInfo"] == null, "商品不存在");
                    Need(Find(A(P, "cars"), "pk", S(it, "pk")) == null, "已拥有该车辆");
                    Pay(I(it, "price"), I(it, "gem"));
                    var car = Grant("car", S(it, "pk"), 1)["carInfo"];
                    U["curCarId"] = S(car, "id");
                    return Ok(O("userInfo", U, "carInfo", car, "action", "", "msg", ""));
                }
                case "shop/gemList":
                    return Ok(O("list", Shop("gems")));
                case "shop/goldList":
                    return Ok(O("list", Shop("gold")));
                case "shop/fullTiliList":
                    return Ok(O("list", Shop("tili")));
                case "shop/getPayOrderNumber":
                    Item("gems");
                    return Ok(O("orderNumber", "ORD" + NewId(), "action", "", "msg", ""));
                case "shop/gemBuy":
                {
                    // 钻石只在支付确认后到账：订单号须在 paidOrders 里（支付平台确认过的订单）
                    var paid = A(State, "paidOrders");
                    var order = paid.FirstOrDefault(x => x?.ToString() == R("order_number") && R("order_number") != "");
                    Need(order != null, "支付未完成");
                    var it = Item("gems");
                    paid.Remove(order);
                    Add(U, "gem", I(it, "num"));
                    if (S(P, "showFirstPay") == "1") P["showFirstPay"] = "2";
                    return Ok(O("userInfo", U, "action", "", "msg", ""));
                }
                case "shop/goldBuy":
                {
                    var it = Item("gold");
                    Pay(I(it, "price"), I(it, "gem"));
                    Add(U, "gold", I(it, "num"));
                    return Ok(O("userInfo", U, "action", "", "msg", ""));
                }
                case "shop/fullTiliBuy":
                {
                    var it = Item("tili");
                    Pay(I(it, "price"), I(it, "gem"));
                    U["tili"] = I(U, "maxTili");
                    Add(U, "buyTiliNum", 1);
                    return Ok(O("userInfo", U, "action", "", "msg", ""));
                }
                case "shop/doToy":
                {
                    string pk = R("choujiang_pk");
                    var toy = Shop("cars").Concat(Shop("copilots")).FirstOrDefault(x => S(x["toyInfo"], "pk") == pk && pk != "");
                    Need(toy != null, "抽奖不存在");
                    Pay(I(toy["toyInfo"], "price"), I(toy["toyInfo"], "gem"));
                    var pool = A(State["toys"], pk);
                    Need(pool.Count > 0, "奖池为空");
                    var g = pool[I(P, "drawCount") % pool.Count];
                    Add(P, "drawCount", 1);
                    var l = new List<(JsonNode, JsonObject)> { (g, Grant(S(g, "type"), S(g, "pk"), I(g, "num"))) };
                    return Ok(O(new object[] { "userInfo", U, "action", "", "msg", "", "userResList", L(l[0].Item2) }.Concat(Prizes(l)).ToArray()));
                }

                // ----- props -----
                case "prop/shopItemList":
                    return Ok(O("list", L(Shop("props").Select(x =>
                    {
                        var c = x.DeepClone();
                        c["ownedNum"] = I(Find(A(P, "props"), "pk", S(x, "pk")), "num");
                        return c;
                    }))));
                case "prop/myItemList":
                    return Ok(O("list", P["props"]));
                case "prop/shopItemBuy":
                {
                    var it = Item("props");
                    int n = Math.Max(1, RI("buy_num"));
                    Pay(I(it, "price") * n, I(it, "gem") * n);
                    var p = Grant("prop", S(it, "pk"), Math.Max(1, I(it, "num")) * n)["propInfo"];
                    return Ok(O("userInfo", U, "itemPk", S(it, "pk"), "buyNum", n, "newNum", I(p, "num"), "action", "", "msg", ""));
                }
                case "prop/buyProp":
                {
                    var it = Item("props");
                    Pay(I(it, "price"), I(it, "gem"));
                    int n = Math.Max(1, I(it, "num"));
                    var p = Grant("prop", S(it, "pk"), n)["propInfo"];
                    return Ok(O("userInfo", U, "propPk", S(it, "pk"), "buyNum", n, "propNum", I(p, "num"), "action", ""));
                }
                case "prop/shopItemBatchBuy":
                {
                    var b = JsonNode.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(R("buy_info").Replace(' ', '+'))));
                    CheckToken(S(b, "user_token"));
                    var items = A(b, "list").Select(x => (x, it: Find(Shop("props"), "pk", S(x, "pk")), n: Math.Max(1, I(x, "buy_num")))).ToList();
                    Need(items.All(t => t.it != null), "商品不存在");
                    Pay(items.Sum(t => I(t.it, "price") * t.n), items.Sum(t => I(t.it, "gem") * t.n));
                    var props = L(items.Select(t => Grant("prop", S(t.it, "pk"), Math.Max(1, I(t.it, "num")) * t.n)["propInfo"]).ToList());
                    return Ok(O("userInfo", U, "userPropList", props, "action", "", "msg", ""));
                }

                // ----- copilots -----
                case "copilot/shopItemList":
                    return Ok(O("list", Shop("copilots")));
                case "copilot/myItemList":
                    return Ok(O("list", P["copilots"]));
                case "copilot/shopItemBuy":
                {
                    var it = Item("copilots");
                    Need(it["copilotInfo"] != null, "商品不存在");
                    Pay(I(it, "price"), I(it, "gem"));
                    return Ok(O("userInfo", U, "userCopilotInfo", Grant("copilot", S(it, "pk"), 1)["copilotInfo"], "action", ""));
                }
                case "copilot/dropItem":
                {
                    var c = Find(A(P, "copilots"), "id", R("id"));
                    Need(c != null, "副驾不存在");
                    A(P, "copilots").Remove(c);
                    return Ok(O("userInfo", U));
                }
                case "copilot/changeCopilotForCar":
                {
                    var c = Find(A(P, "copilots"), "id", R("copilot_id"));
                    var car = MyCar();
                    Need(c != null, "副驾不存在");
                    var changed = A(P, "copilots").Where(x => x != c && S(x, "carId") == S(car, "id")).ToList();
                    foreach (var x in changed) { x["carId"] = ""; x["carPk"] = ""; }
                    c["carId"] = S(car, "id");
                    c["carPk"] = S(car, "pk");
                    changed.Add(c);
                    return Ok(O("userId", Me, "carId", S(car, "id"), "copilotId", S(c, "id"),
                        "copilotList", L(changed.Select(x => (JsonNode)O("id", S(x, "id"), "carId", S(x, "carId"), "carPk", S(x, "carPk"))))));
                }

                // ----- car parts -----
                case "carparts/myItemList":
                    return Ok(O("list", P["carparts"]));
                case "carparts/canBuildCarList":
                    return Ok(O("list", State["carpartsShop"]));
                case "carparts/buildCar":
                {
                    var it = Find(State["carpartsShop"], "id", R("id")) ?? Find(State["carpartsShop"], "carPk", R("car_pk"));
                    Need(it != null, "无法组装该车辆");
                    var part = Find(A(P, "carparts"), "carPk", S(it, "carPk"));
                    if (part == null || I(part, "num") < I(it, "carparts")) Refuse("no_carparts", "零件不足");
                    Pay(I(it, "gold"), I(it, "gem"));
                    Add(part, "num", -I(it, "carparts"));
                    var r = Grant("car", S(it, "carPk"), 1);
                    return Ok(O("userInfo", U, "carInfo", r["carInfo"], "action", "", "msg", "",
                        "userResList", L(r, O("type", "carparts", "carpartsInfo", part))));
                }

                // ----- tasks, announcements -----
                case "user_task/myTaskList":
                    return Ok(O("list", P["tasks"]));
                case "user_task/getReward":
                {
                    var t = Find(A(P, "tasks"), "id", R("task_id"));
                    Need(t != null && I(t, "finishNum") >= I(t, "taskNum") && S(t, "reward") != "Y", "任务未完成或奖励已领取");
                    t["reward"] = "Y";
                    t["isFinish"] = "99";
                    return Ok(O("userInfo", U, "userResList", L(Grant(S(t, "prizeType"), S(t, "prizePk"), I(t, "prizeNum")))));
                }
                case "gonggao/gonggaoList":
                    return Ok(O("list", State["announcements"]));

                // ----- fuben -----
                case "fuben/fubenList":
                    return Ok(O("skey", S(State["fuben"], "skey"), "list", State["fuben"]["list"]));
                case "fuben/fubenDetail":
                {
                    string pk = R("fuben_pk");
                    var son = FubenSons().FirstOrDefault(s => S(s, "pk") == pk);
                    Need(son != null, "关卡不存在");
                    int tili = I(son["info"], "tili");
                    // 拒绝时也带 fubenDetail (客户端先打印它再看 action)
                    if (tili > I(U, "tili")) throw new Stop(Ok(O("action", "no_tili", "msg", "体力不足", "userInfo", U, "fubenDetail", new JsonObject())));
                    Add(U, "tili", -tili);
                    Tili();
                    U["curFubenPk"] = pk;
                    var d = State["fubenDetails"][pk] ?? State["fubenDetails"].AsObject().First().Value;
                    return Ok(O("action", "", "msg", "", "userInfo", U, "fubenDetail", O("fubenPk", pk, "playSkey", "sk" + NewId(),
                        "bossInfo", O("carInfo", ShopCar(S(d, "bossCarPk"))?["carInfo"]), "note", S(d, "note"),
                        "scene", d["scene"] ?? State["scene"], "victoryCondition", d["victoryCondition"])));
                }
                case "fuben/sendPlayResult":
                {
                    var inf = Info(q);
                    var pks = FubenSons().Select(s => S(s, "pk")).ToList();
                    if (S(inf, "isWin") == "true" && pks.IndexOf(S(inf, "fubenPk")) > pks.IndexOf(S(U, "topFubenPk"))) U["topFubenPk"] = S(inf, "fubenPk");
                    return Result(inf, I(inf, "jingYan"));
                }

                // ----- rally -----
                case "rally/rallyGroupList":
                    return Ok(O("list", State["rallyGroups"]));
                case "rally/rallyList":
                {
                    var l = Ranks(R("group_id"));
                    // 没有人上榜时不给 paimingList (客户端此时显示 NothingInList/RankingCompetition)
                    return Ok(O("userPaiming", Find(l, "userId", Me), "paimingList", l.Count > 0 ? l : null));
                }
                case "rally/rallyDetail":
                {
                    var g = Find(State["rallyGroups"], "id", R("group_id"));
                    Need(g != null, "赛事不存在");
                    return Ok(O("action", "", "msg", "", "userInfo", U,
                        "info", O("groupId", S(g, "id"), "playSkey", "sk" + NewId(), "note", S(g, "note"), "scene", State["scene"])));
                }
                case "rally/sendPlayResult":
                {
                    var inf = Info(q);
                    string gid = S(inf, "groupId");
                    Need(Find(State["rallyGroups"], "id", gid) != null, "赛事不存在");
                    int old = I(Find(Ranks(gid), "userId", Me), "paiming"), fenshu = I(inf, "fenshu");
                    var list = A(State["rallyRanks"], gid);
                    var me = Find(list, "userId", Me);
                    if (me == null) list.Add(me = O("userId", Me, "name", S(U, "name"), "carPk", S(inf, "carPk"), "fenshu", 0, "frequency", 0));
                    Add(me, "frequency", 1);
                    if (fenshu > I(me, "fenshu")) { me["fenshu"] = fenshu; me["carPk"] = S(inf, "carPk"); }
                    var mine = Find(Ranks(gid), "userId", Me);
                    int now = I(mine, "paiming");
                    return Result(inf, 0, "userPaiming", mine, "paimingOld", old > 0 ? old.ToString() : "",
                        "paimingNew", old == 0 || now < old ? now.ToString() : "");
                }
                case "rally/buyRallyTicket":
                    Pay(I(State["rallyTicket"], "gold"), I(State["rallyTicket"], "gem"));
                    Add(P, "rallyFrequency", 1);
                    return Ok(O("action", "", "userId", Me, "frequency", I(P, "rallyFrequency")));
                case "rally/fillOillByGem":
                    return Fill(q, "rally_oill_", "group_id", "fillOillGemInfo");
                case "rally/fillHPByGem":
                    return Fill(q, "rally_hp_", "group_id", "fillHPGemInfo");

                // ----- PK -----
                case "pk_match/groupList":
                    return Ok(O("list", State["pkGroups"]));
                case "pk_match/matchList":
                    return Ok(O("list", L(Matches(m => S(m, "finish") != "1" && m["joinInfo"] == null && !Mine(m))), "action", "", "msg", ""));
                case "pk_match/myAllMatchList":
                    // 比赛的 stat 按请求的玩家给: "1" 自己还没跑完, "0" 等对手 (ItemMessageController 按它选对话框)
                    return Ok(O("list", L(Matches(Mine).Select(m =>
                    {
                        var c = m.DeepClone();
                        c["stat"] = S(m[S(m["joinInfo"], "userId") == Me ? "joinInfo" : "createInfo"], "stat") == "1" ? "1" : "0";
                        return c;
                    })), "action", "", "msg", ""));
                case "pk_match/myNotFinishMatchList":
                    return Ok(O("create_list", L(Matches(m => S(m, "finish") != "1" && S(m["createInfo"], "userId") == Me)),
                        "join_list", L(Matches(m => S(m, "finish") != "1" && S(m["joinInfo"], "userId") == Me))));
                case "pk_match/myNotGetGoodsMatchList":
                    return Ok(O("list", L(Matches(m => S(m, "finish") == "1" && S(m, "winUserId") == Me && S(m, "winnerReward") != "Y")), "action", "", "msg", ""));
                case "pk_match/createMatch":
                {
                    var inf = Info(q);
                    var g = Find(State["pkGroups"], "id", S(inf, "matchGroupId"));
                    Need(g != null, "押注档位不存在");
                    Pay(I(g, "gold"), I(g, "gem"));
                    int id = int.Parse(NewId());
                    A(State, "matches").Add(O("id", id, "type", S(inf, "matchType"), "sendLinked", "0", "pkUserId", S(inf, "pkUserId"), "pkUserName", S(inf, "pkUserName"),
                        "title", S(g, "title"), "matchGroupId", I(g, "id"), "gold", I(g, "gold"), "gem", I(g, "gem"), "prizeGold", I(g, "prizeGold"), "prizeGem", I(g, "prizeGem"),
                        "createInfo", MatchUser(inf), "addDtime", Now, "joinDtime", "", "winUserId", "", "isJoinWin", "", "winnerReward", "N",
                        "finish", "0", "stat", "1", "clearLeaveTime", 86400));
                    return Ok(O("userInfo", U, "matchId", id, "costGold", I(g, "gold"), "costGem", I(g, "gem"), "action", "", "msg", ""));
                }
                case "pk_match/joinMatch":
                {
                    var inf = Info(q);
                    var m = MyMatch(S(inf, "matchId"));
                    Need(m["joinInfo"] == null && S(m, "finish") != "1" && !Mine(m), "无法加入该比赛");
                    Pay(I(m, "gold"), I(m, "gem"));
                    m["joinInfo"] = MatchUser(inf);
                    m["joinDtime"] = Now;
                    return Ok(O("userInfo", U, "matchId", I(m, "id"), "costGold", I(m, "gold"), "costGem", I(m, "gem"), "action", "", "msg", ""));
                }
                case "pk_match/matchDetail":
                {
                    var m = MyMatch(R("match_id"));
                    return Ok(O("action", "", "msg", "", "userInfo", U,
                        "info", O("matchId", I(m, "id"), "playSkey", "sk" + NewId(), "note", S(m, "title"), "scene", State["scene"])));
                }
                case "pk_match/sendPlayResult":
                {
                    var inf = Info(q);
                    var m = MyMatch(S(inf, "matchId"));
                    var side = m[S(inf, "isJoinUser") == "Y" ? "joinInfo" : "createInfo"];
                    Need(S(side, "userId") == Me, "不是该比赛的选手");
                    side["userScore"] = I(inf, "fenshu");
                    side["userUseTime"] = S(inf, "useTime");
                    side["stat"] = "2";
                    JsonNode c = m["createInfo"], j = m["joinInfo"];
                    if (S(c, "stat") == "2" && S(j, "stat") == "2")
                    {
                        bool joinWin = I(j, "userScore") > I(c, "userScore");
                        m["finish"] = "1";
                        m["isJoinWin"] = joinWin ? "Y" : "N";
                        m["winUserId"] = S(joinWin ? j : c, "userId");
                    }
                    return Result(inf, 0, "matchInfo", m);
                }
                case "pk_match/getReward":
                {
                    var m = MyMatch(R("match_id"));
                    Need(S(m, "finish") == "1" && S(m, "winUserId") == Me && S(m, "winnerReward") != "Y", "没有可领取的奖励");
                    m["winnerReward"] = "Y";
                    Add(U, "gold", I(m, "prizeGold"));
                    Add(U, "gem", I(m, "prizeGem"));
                    return Ok(O("userInfo", U, "gold", I(m, "prizeGold"), "gem", I(m, "prizeGem")));
                }
                case "pk_match/matchInfo":
                    return Ok(O("matchInfo", MyMatch(R("match_id"))));
                case "pk_match/sendLink":
                    MyMatch(R("match_id"))["sendLinked"] = "1";
                    return Ok(new JsonObject());
                case "pk_match/cancelPkUser":
                {
                    var m = MyMatch(R("match_id"));
                    Need(S(m, "pkUserId") == Me && S(m, "finish") != "1", "无法拒绝该挑战");
                    m["finish"] = "1";
                    return Ok(O("userInfo", U, "stat", "1", "msg", ""));
                }
                case "pk_match/jiesuanMatch":
                    MyMatch(R("match_id"));
                    U["hasNewPkMatch"] = "N";
                    return Ok(O("userInfo", U, "stat", "1", "msg", ""));
                case "pk_match/fillOillByGem":
                    return Fill(q, "pkmatch_oill_", "match_id", "fillOillGemInfo");
                case "pk_match/fillHPByGem":
                    return Fill(q, "pkmatch_hp_", "match_id", "fillHPGemInfo");
            }
            return Err("未知接口: " + api);
        }
    }
}
