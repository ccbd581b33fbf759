// Stand-in for the CalvoRo platform and the app store behind the SDK's Java side (see Activity.cs): accounts
// (a device guest, logged-in accounts), coins, weekly ranking with its award table, challenges, the key-value
// store, scheduled pushes, the remote clock, and the user's actions in the platform's own screens.
// In-memory state only. The data it starts from (games, ads, other players, award table, products, settings)
// is platform.json beside this file, with blank placeholder PNGs for icons, ad image and avatars.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CalvoRoPlatform
{
    public class PlatformUser
    {
        public int Uid;
        public string Name;
        public bool Guest;
        public int Gender;
        public int Credit;
        public int Best = -1;                 // best score ever, -1 before the first submit
        public int WeekBest = -1;             // best score of the running ranking week, -1 when not ranked
        public int Won;                       // challenges won
        public List<RankAward> Unclaimed = new List<RankAward>();
        public Dictionary<string, string> KV = new Dictionary<string, string>();

        public override string ToString()
        {
            return Name + " (uid " + Uid + (Guest ? ", guest" : "") + ", credit " + Credit + ", best " + Best + ", week " + WeekBest + ")";
        }
    }

    public class RankAward
    {
        public int Category;                  // 1-based row of the award table
        public int Rank;
        public Dictionary<string, int> Resources = new Dictionary<string, int>();
    }

    public class AwardRow
    {
        public int From;
        public int To;
        public Dictionary<string, int> Resources = new Dictionary<string, int>();
    }

    public class ChallengeRecord
    {
        public int Id;
        public int FromUid;
        public int ToUid;
        public string Manifesto;
        public int Stake;
        public int FromScore = -1;
        public int ToScore = -1;
        public string State;                  // "inviting" (inviter playing), "waiting" (for the target), "accepted" (target playing), "done"
        public int WinnerUid;                 // 0 for a draw or not settled
        public bool Seen;                     // the target has looked at the challenge list since it came
        public bool FreeReviveUsed;
        public long CreatedAt;

        public override string ToString()
        {
            return "#" + Id + " " + FromUid + "->" + ToUid + " " + State + " scores " + FromScore + "/" + ToScore + " stake " + Stake + (State == "done" ? " winner " + WinnerUid : "");
        }
    }

    public class ScheduledPush
    {
        public string Tag;
        public string Content;
        public string StartTime;
        public bool Repeated;
        public int Month;
        public int Week;
        public bool Daily;

        public override string ToString()
        {
            return Tag + " @ " + StartTime + (Repeated ? " repeated (month " + Month + ", week " + Week + (Daily ? ", daily" : "") + ")" : "") + ": " + Content;
        }
    }

    public class Product
    {
        public string Id;
        public string Title;
        public string PriceStr;
    }

    public partial class Activity
    {
        const long Week = 7 * 24 * 3600;

        // Names of the user actions in the platform's screens (public one-word methods), for host/ to dispatch.
        public static readonly string[] Actions =
        {
            "Login", "Register", "Logout", "Close", "Shake", "Invite", "Accept", "Challenge", "Reply",
            "OpenPush", "Mission", "LbsChallenge", "Grant", "EndWeek", "Claim", "Advance", "Offline", "Online"
        };

        // --- state, public for host/ and tests ---
        public bool Initialized;
        public bool GameLoaded;
        public int GameId;
        public bool UseStake;
        public int DefaultStake;
        public bool NoNetwork;                // true (after Offline): every call that needs the network fails
        public string VersionString = "1.0.0";
        public string ChannelId = "0";
        public string ChannelName = "calvoro";
        public string GameName = "";          // this game's name on the platform (other users' game lists)
        public string StoreService = "";      // the app store's payment service named in CB_Buy
        public string AppUrl = "";
        public string DeviceId;
        public int DelayMs;                   // network delay CAGetRemoteTime reports
        public long ClockOffset;              // seconds Advance added to the clock
        readonly long startedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds();  // machine clock when the platform started
        public long WeekEndsAt;               // remote-clock seconds when the running ranking week ends

        public List<PlatformUser> Users = new List<PlatformUser>();
        public PlatformUser DeviceGuest;
        public PlatformUser Current;
        public List<ChallengeRecord> Challenges = new List<ChallengeRecord>();
        public ChallengeRecord Active;              // the challenge the current user is playing now
        public int BattleStarts;
        public int LastScore;                 // from CATriggerScoreChange

        public List<AwardRow> AwardTable = new List<AwardRow>();
        public Dictionary<string, int> ShakeAward = new Dictionary<string, int>();
        public JArray Games = new JArray();   // recommended games (GameInfo fields)
        public JObject Ads = new JObject();   // category -> {"platforms": [...], "games": [gameid, ...]}

        public bool DevicePushOn = true;
        public List<ScheduledPush> Pushes = new List<ScheduledPush>();

        public List<string> OpenLayers = new List<string>();
        public List<string> ShownLayers = new List<string>();  // every layer shown, in order ("LBSLayer:1" with its tab)
        public List<string> ShownAds = new List<string>();
        public List<int> VisitedGames = new List<int>();
        public List<string> Shares = new List<string>();
        public List<string> LoadedImages = new List<string>();
        public HashSet<string> MissingSocialApps = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public Dictionary<string, Product> Products = new Dictionary<string, Product>();
        public HashSet<string> PaidProducts = new HashSet<string>();
        public List<string> BuyRequests = new List<string>();

        public string DataFolder;             // where platform.json and the placeholder images are
        public string Avatar;                 // placeholder avatar image path
        int nextUid = 10001;
        int nextChallengeId = 1;

        public Activity() : this(null)
        {
        }

        public Activity(string dataFile)
        {
            dataFile = dataFile ?? FindDataFile();
            DataFolder = Path.GetDirectoryName(Path.GetFullPath(dataFile));
            Load(JObject.Parse(File.ReadAllText(dataFile)));
            DeviceId = "A" + Hash(Environment.MachineName + "/" + Environment.UserName).Substring(0, 15);
            DateTime utc = DateTime.UtcNow.AddSeconds(ClockOffset);
            int toMonday = ((int)DayOfWeek.Monday - (int)utc.DayOfWeek + 7) % 7;
            WeekEndsAt = new DateTimeOffset(utc.Date.AddDays(toMonday == 0 ? 7 : toMonday), TimeSpan.Zero).ToUnixTimeSeconds();
        }

        static string FindDataFile()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "CalvoRoPlatform", "platform.json");
            if (File.Exists(file))
            {
                return file;
            }
            // Not copied to the output: the repository's copy, above the program or the working folder.
            foreach (string start in new[] { AppContext.BaseDirectory, Environment.CurrentDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    file = Path.Combine(dir.FullName, "stubs", "CalvoRoPlatform", "platform.json");
                    if (File.Exists(file))
                    {
                        return file;
                    }
                }
            }
            throw new FileNotFoundException("CalvoRoPlatform/platform.json not found next to the program, above it or above the working folder");
        }

        string DataPath(string name)
        {
            return Path.Combine(DataFolder, name);
        }

        void Load(JObject data)
        {
            JObject app = (JObject)data["app"];
            VersionString = (string)app["version"];
            ChannelId = (string)app["channelId"];
            ChannelName = (string)app["channelName"];
            AppUrl = (string)app["appUrl"];
            DelayMs = (int)app["delayMs"];
            GameName = (string)app["gameName"];
            StoreService = (string)app["storeService"];
            Avatar = DataPath((string)app["avatar"]);
            foreach (JObject game in data["games"])
            {
                JObject g = (JObject)game.DeepClone();
                g["icon"] = DataPath((string)g["icon"]);
                Games.Add(g);
            }
            foreach (JProperty ad in ((JObject)data["ads"]).Properties())
            {
                JObject a = (JObject)ad.Value.DeepClone();
                a["platforms"] = new JArray(a["platforms"].Select(p => DataPath((string)p)));
                Ads[ad.Name] = a;
            }
            foreach (JObject row in data["rankAwards"])
            {
                AwardTable.Add(new AwardRow { From = (int)row["from"], To = (int)row["to"], Resources = row["resources"].ToObject<Dictionary<string, int>>() });
            }
            ShakeAward = data["shakeAward"].ToObject<Dictionary<string, int>>();
            foreach (JObject p in data["products"])
            {
                Product product = new Product { Id = (string)p["id"], Title = (string)p["title"], PriceStr = (string)p["priceStr"] };
                Products[product.Id] = product;
            }
            foreach (JObject p in data["players"])
            {
                PlatformUser user = NewUser((string)p["name"], false);
                user.Gender = (int)p["gender"];
                user.Best = (int)p["score"];
                user.WeekBest = user.Best;
                user.Won = (int)p["won"];
            }
        }

        static string Hash(string text)
        {
            byte[] bytes = System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(text));
            return Convert.ToHexString(bytes).ToLowerInvariant();
        }

        // --- rules ---

        // Remote-clock seconds: the machine's time at start, moved by the engine's time and by Advance.
        public long Now
        {
            get { return startedAt + (long)UnityEngine.Time.realtimeSinceStartup + ClockOffset; }
        }

        PlatformUser NewUser(string name, bool guest)
        {
            PlatformUser user = new PlatformUser { Uid = nextUid++, Guest = guest };
            user.Name = guest ? "Guest" + user.Uid : name;
            Users.Add(user);
            return user;
        }

        public PlatformUser FindUser(string name)
        {
            return Users.FirstOrDefault(u => !u.Guest && string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public PlatformUser FindUser(int uid)
        {
            return Users.FirstOrDefault(u => u.Uid == uid);
        }

        bool IsAccount
        {
            get { return Current != null && !Current.Guest; }
        }

        // Users of the running week, best first, with their ranks (equal scores share a rank).
        public List<KeyValuePair<int, PlatformUser>> Ranking()
        {
            CheckWeek();
            List<PlatformUser> sorted = Users.Where(u => u.WeekBest >= 0).OrderByDescending(u => u.WeekBest).ThenBy(u => u.Uid).ToList();
            List<KeyValuePair<int, PlatformUser>> ranks = new List<KeyValuePair<int, PlatformUser>>();
            for (int i = 0; i < sorted.Count; i++)
            {
                int rank = i > 0 && sorted[i].WeekBest == sorted[i - 1].WeekBest ? ranks[i - 1].Key : i + 1;
                ranks.Add(new KeyValuePair<int, PlatformUser>(rank, sorted[i]));
            }
            return ranks;
        }

        int AwardRowIndex(int rank)
        {
            return AwardTable.FindIndex(r => rank >= r.From && rank <= r.To);
        }

        void CheckWeek()
        {
            while (Now >= WeekEndsAt)
            {
                EndWeekNow();
                WeekEndsAt += Week;
            }
        }

        void EndWeekNow()
        {
            List<PlatformUser> sorted = Users.Where(u => u.WeekBest >= 0).OrderByDescending(u => u.WeekBest).ThenBy(u => u.Uid).ToList();
            int rank = 0;
            for (int i = 0; i < sorted.Count; i++)
            {
                if (i == 0 || sorted[i].WeekBest != sorted[i - 1].WeekBest)
                {
                    rank = i + 1;
                }
                int row = AwardRowIndex(rank);
                if (row >= 0)
                {
                    sorted[i].Unclaimed.Add(new RankAward { Category = row + 1, Rank = rank, Resources = new Dictionary<string, int>(AwardTable[row].Resources) });
                }
            }
            foreach (PlatformUser user in Users)
            {
                user.WeekBest = -1;
            }
        }

        // Claims the current user's unclaimed awards: their "coin" goes to the account's balance.
        List<RankAward> ClaimAwards()
        {
            List<RankAward> awards = new List<RankAward>(Current.Unclaimed);
            Current.Unclaimed.Clear();
            int credit = awards.Sum(a => a.Resources.TryGetValue("coin", out int c) ? c : 0);
            if (credit > 0 && IsAccount)
            {
                Current.Credit += credit;
                SendCoinChange();
            }
            return awards;
        }

        // The score the current user submits: best scores, and the active challenge it settles (0 none, 1 won, 2 lost, 3 draw).
        int SubmitScoreRules(int score, out ChallengeRecord settled)
        {
            CheckWeek();
            Current.Best = Math.Max(Current.Best, score);
            Current.WeekBest = Math.Max(Current.WeekBest, score);
            settled = null;
            ChallengeRecord c = Active;
            Active = null;
            if (c == null)
            {
                return 0;
            }
            if (c.State == "inviting")
            {
                c.FromScore = score;
                c.State = "waiting";
                return 0;
            }
            c.ToScore = score;
            settled = c;
            Settle(c);
            return c.WinnerUid == 0 ? 3 : (c.WinnerUid == Current.Uid ? 1 : 2);
        }

        void Settle(ChallengeRecord c)
        {
            c.State = "done";
            c.WinnerUid = c.ToScore > c.FromScore ? c.ToUid : (c.ToScore < c.FromScore ? c.FromUid : 0);
            if (c.WinnerUid == 0)
            {
                return;
            }
            PlatformUser winner = FindUser(c.WinnerUid);
            PlatformUser loser = FindUser(c.WinnerUid == c.ToUid ? c.FromUid : c.ToUid);
            winner.Won++;
            int before = CurrentCredit();
            if (UseStake && c.Stake > 0 && !winner.Guest && !loser.Guest)
            {
                int paid = Math.Min(c.Stake, loser.Credit);
                loser.Credit -= paid;
                winner.Credit += paid;
            }
            if (CurrentCredit() != before)
            {
                SendCoinChange();
            }
        }

        ChallengeRecord NewChallenge(PlatformUser from, PlatformUser to, string manifesto, int stake, int fromScore)
        {
            ChallengeRecord c = new ChallengeRecord
            {
                Id = nextChallengeId++, FromUid = from.Uid, ToUid = to.Uid, Manifesto = manifesto ?? "", Stake = stake,
                FromScore = fromScore, State = fromScore < 0 ? "inviting" : "waiting", CreatedAt = Now
            };
            Challenges.Add(c);
            return c;
        }

        bool HasChallengeMessage()
        {
            return Current != null && Challenges.Any(c => c.ToUid == Current.Uid && c.State == "waiting" && !c.Seen);
        }

        int CurrentCredit()
        {
            return IsAccount ? Current.Credit : 0;
        }

        void OpenLayer(string name, string shown)
        {
            if (!OpenLayers.Contains(name))
            {
                OpenLayers.Add(name);
            }
            ShownLayers.Add(shown ?? name);
        }

        void SwitchUser(PlatformUser user, string state)
        {
            int before = CurrentCredit();
            Current = user;
            Active = null;
            OpenLayers.Remove("LoginLayer");
            OpenLayers.Remove("RegisterLayer");
            Send("CB_UserStateChange", state);
            if (CurrentCredit() != before)
            {
                SendCoinChange();
            }
        }

        void SendCoinChange()
        {
            Send("CB_CoinChange", CurrentCredit().ToString());
        }

        // --- user actions in the platform's own screens (see Actions) ---

        public string Login(string name)
        {
            if (!Initialized)
            {
                return "not initialized";
            }
            PlatformUser user = FindUser(name) ?? NewUser(name, false);
            SwitchUser(user, "1");
            return "logged in: " + user;
        }

        public string Register(string name)
        {
            if (!Initialized)
            {
                return "not initialized";
            }
            if (FindUser(name) != null)
            {
                return "name taken: " + name;
            }
            PlatformUser user = NewUser(name, false);
            SwitchUser(user, "0");
            return "registered: " + user;
        }

        public string Logout()
        {
            if (!IsAccount)
            {
                return "no account logged in";
            }
            SwitchUser(DeviceGuest, "2");
            return "logged out, guest " + DeviceGuest;
        }

        // The user leaves the platform's screens (user center and the layers over it).
        public string Close()
        {
            string closed = string.Join(", ", OpenLayers);
            OpenLayers.Clear();
            Send("CB_CloseCAUserCenter", "");
            return "closed: " + (closed.Length > 0 ? closed : "(nothing open)");
        }

        // Shake-a-shake matched the user with someone nearby: the award (its "coin" goes to an account).
        public string Shake()
        {
            if (Current == null)
            {
                return "not initialized";
            }
            Send("CB_ShakeAShake", JObject.FromObject(ShakeAward).ToString(Newtonsoft.Json.Formatting.None));
            if (IsAccount && ShakeAward.TryGetValue("coin", out int credit) && credit != 0)
            {
                Current.Credit += credit;
                SendCoinChange();
            }
            return "shake award: " + string.Join(", ", ShakeAward.Select(kv => kv.Key + " " + kv.Value));
        }

        // The user challenges another player from the platform's default page (ranking); the game then starts.
        public string Invite(string name)
        {
            PlatformUser target = FindUser(name);
            if (Current == null || target == null || target == Current)
            {
                return "no such other player: " + name;
            }
            ChallengeRecord c = NewChallenge(Current, target, "", DefaultStake, -1);
            Active = c;
            Send("CB_DefaultPageInvitedChallenge", InviteJson(c).ToString(Newtonsoft.Json.Formatting.None));
            return "invited: " + c;
        }

        // The user accepts a challenge waiting for them on the platform's default page; the game then starts.
        public string Accept(int challengeId)
        {
            ChallengeRecord c = Challenges.FirstOrDefault(x => x.Id == challengeId);
            if (Current == null || c == null || c.ToUid != Current.Uid || c.State != "waiting")
            {
                return "no waiting challenge #" + challengeId;
            }
            c.State = "accepted";
            Active = c;
            Send("CB_DefaultPageAcceptedChallenge", AcceptJson(c).ToString(Newtonsoft.Json.Formatting.None));
            return "accepted: " + c;
        }

        // Another player (created if new) challenges the current user with a score.
        public string Challenge(string name, int score)
        {
            if (Current == null)
            {
                return "not initialized";
            }
            PlatformUser from = FindUser(name) ?? NewUser(name, false);
            if (from == Current)
            {
                return "cannot challenge oneself";
            }
            from.Best = Math.Max(from.Best, score);
            ChallengeRecord c = NewChallenge(from, Current, name + " challenges you", DefaultStake, score);
            return "challenge waiting: " + c;
        }

        // The other player answers a challenge the current user sent: they play and the challenge is settled.
        public string Reply(int challengeId, int score)
        {
            ChallengeRecord c = Challenges.FirstOrDefault(x => x.Id == challengeId);
            if (c == null || c.State != "waiting" || (Current != null && c.ToUid == Current.Uid))
            {
                return "no challenge #" + challengeId + " waiting for another player";
            }
            c.ToScore = score;
            Settle(c);
            return "settled: " + c;
        }

        // The user opens a push: a scheduled local push by its tag (it is then delivered), or a platform push "top"/"challenge".
        public string OpenPush(string type)
        {
            ScheduledPush push = Pushes.FirstOrDefault(p => p.Tag == type);
            string message;
            if (push != null)
            {
                message = push.Content;
                if (!push.Repeated)
                {
                    Pushes.Remove(push);
                }
            }
            else if (type == "challenge")
            {
                ChallengeRecord c = Current == null ? null : Challenges.LastOrDefault(x => x.ToUid == Current.Uid && x.State == "waiting");
                message = c == null ? "" : c.Manifesto;
            }
            else
            {
                KeyValuePair<int, PlatformUser> mine = Ranking().FirstOrDefault(r => r.Value == Current);
                message = mine.Value == null ? "" : "rank " + mine.Key;
            }
            Send("CB_PushOpenPage", new JObject { { "type", type }, { "message", message } }.ToString(Newtonsoft.Json.Formatting.None));
            return "push opened: " + type + " " + message;
        }

        // The user accepts the platform's mission.
        public string Mission()
        {
            Send("CB_AcceptMission", "");
            return "mission accepted";
        }

        // On the LBS layer the user taps challenge on a player: the layer closes with that player's uid.
        public string LbsChallenge(string name)
        {
            PlatformUser target = FindUser(name);
            if (target == null)
            {
                return "no such player: " + name;
            }
            OpenLayers.Remove("LBSLayer");
            Send("CB_CloseCALBSLayer", target.Uid.ToString());
            return "LBS layer closed on " + target;
        }

        // The platform grants coins to the logged-in account.
        public string Grant(int coins)
        {
            if (!IsAccount)
            {
                return "no account logged in";
            }
            Current.Credit += coins;
            SendCoinChange();
            return "credit " + Current.Credit;
        }

        // The running ranking week ends now: ranked users get their award, the next week starts.
        public string EndWeek()
        {
            List<KeyValuePair<int, PlatformUser>> ranks = Ranking();
            EndWeekNow();
            WeekEndsAt = Now + Week;
            return "week ended, " + ranks.Count + " ranked";
        }

        // In the ranking screen the user takes the unclaimed awards: their coins go to the account.
        public string Claim()
        {
            if (Current == null)
            {
                return "not initialized";
            }
            CheckWeek();
            return "claimed " + ClaimAwards().Count + " awards, credit " + CurrentCredit();
        }

        // The remote clock moves forward (weeks that end on the way end).
        public string Advance(int seconds)
        {
            ClockOffset += seconds;
            CheckWeek();
            return "remote time " + DateTimeOffset.FromUnixTimeSeconds(Now).ToString("yyyy-MM-dd HH:mm:ss") + " UTC";
        }

        // The phone loses its network: every call that needs it fails until Online.
        public string Offline()
        {
            NoNetwork = true;
            return "network off";
        }

        // The phone's network is back.
        public string Online()
        {
            NoNetwork = false;
            return "network on";
        }

        // Test hook, not a user action: the store reports the product as paid, so IAPBuy/IAPRestorePurchases answer CB_Buy.
        public void Test_MarkPaid(string productId)
        {
            PaidProducts.Add(productId);
        }
    }
}
