// Stand-in for the game server (not in the repository). A small TCP server on 127.0.0.1 that speaks
// the client's framing (a 15-byte MsgHeaderData, then the protobuf body, both written with the
// project's own SGSerializer) and answers each request from what the client sent before and from its
// own data file (serverdata.json: logon awards, mails, notices, system notices, weekday activities
// with their goals: a submitted result is answered with the next goal and a notice per goal reached).
// It keeps the save messages per dbid and sends them back on that dbid's next login; it decides no
// game rule for the client. Every message it receives is recorded for an in-process caller.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using NetMsg;

namespace GameServer
{
    /// <summary>One message the server received: the connection, its dbid then, the number, the decoded body.</summary>
    public class ReceivedMessage
    {
        public int Connection;
        public int DbId;
        public int Type;
        public object Message;
    }

    /// <summary>The data file. Rows use the reply classes' own field names.</summary>
    public class ServerData
    {
        public List<GS2CApplyLogonAwardReturnData> logonawards = new List<GS2CApplyLogonAwardReturnData>();
        public List<GS2CLoadMailReturnData> mails = new List<GS2CLoadMailReturnData>();
        public List<GS2CSendNoticeData> notices = new List<GS2CSendNoticeData>();
        public List<GS2CSystemNoticeNotifyData> systemnotices = new List<GS2CSystemNoticeNotifyData>();
        public List<GS2CQueryWeekdayActivityReturnData> weekdayactivities = new List<GS2CQueryWeekdayActivityReturnData>();
    }

    public class Server
    {
        private static readonly Dictionary<int, Type> RequestTypes = new Dictionary<int, Type>
        {
            { 1, typeof(C2GSChangeCharNameData) }, { 100, typeof(C2GSLoadMailData) }, { 102, typeof(C2GSGetMailData) },
            { 104, typeof(C2GSTaskSubmitData) }, { 110, typeof(C2GSBuyItemNotifyData) },
            { 111, typeof(C2GSUnlockCharacterNotifyData) }, { 112, typeof(C2GSUnlockTreasureNotifyData) },
            { 113, typeof(C2GSConsumeItemNotifyData) }, { 114, typeof(C2GSRunMeterOnceNotifyData) },
            { 115, typeof(C2GSRunGoldOnceNotifyData) }, { 116, typeof(C2GSRunScoreOnceNotifyData) },
            { 120, typeof(C2GSLoadLogonAwardData) }, { 122, typeof(C2GSApplyLogonAwardData) },
            { 126, typeof(C2GSQueryWeekdayActivityData) }, { 128, typeof(C2GSSubmitWeekdayData) },
            { 129, typeof(C2GSQueryWeekdayRankData) }, { 133, typeof(C2GSQueryWeekdayPlayerInfoData) },
            { 140, typeof(C2GSShareNotifyData) }, { 150, typeof(C2GSSaveCharInfoData) },
            { 151, typeof(C2GSSaveAchievementInfoData) }, { 152, typeof(C2GSSaveBuyRoleInfoData) },
            { 153, typeof(C2GSSaveSceneInfoData) }, { 154, typeof(C2GSSaveShopItemInfoData) },
            { 155, typeof(C2GSSaveTreasureInfoData) }, { 156, typeof(C2GSSaveItemData) },
            { 10001, typeof(ConnectionKeepAliveData) }, { 10002, typeof(C2GSLoginData) },
        };

        /// <summary>What the server keeps for one dbid.</summary>
        private class Player
        {
            public int DbId;
            public string Name;
            public HashSet<DateTime> LoginDays = new HashSet<DateTime>();
            public DateTime AppliedDay;
            public List<long> Mails;
            public C2GSSaveCharInfoData Char;
            public C2GSSaveBuyRoleInfoData Roles;
            public C2GSSaveSceneInfoData Scenes;
            public C2GSSaveShopItemInfoData ShopItems;
            public C2GSSaveTreasureInfoData Treasures;
            public Dictionary<string, C2GSSaveAchievementInfoData> Achievements = new Dictionary<string, C2GSSaveAchievementInfoData>();
            public Dictionary<string, C2GSSaveItemData> Items = new Dictionary<string, C2GSSaveItemData>();
            /// <summary>When each part was kept: "150".."155", "151:achieveid", "156:pid".</summary>
            public Dictionary<string, string> Times = new Dictionary<string, string>();
        }

        private readonly SGSerializer m_serializer = new SGSerializer();
        private readonly object m_lock = new object();
        private readonly ServerData m_data;
        private readonly Dictionary<string, int> m_users = new Dictionary<string, int>();
        private readonly Dictionary<int, Player> m_players = new Dictionary<int, Player>();
        /// <summary>Best submitted value per activity, per dbid.</summary>
        private readonly Dictionary<string, Dictionary<int, C2GSSubmitWeekdayData>> m_weekday = new Dictionary<string, Dictionary<int, C2GSSubmitWeekdayData>>();
        private readonly List<ReceivedMessage> m_received = new List<ReceivedMessage>();
        private readonly List<Socket> m_clients = new List<Socket>();
        private TcpListener m_listener;
        private int m_nextDbId = 1001;
        private int m_nextConnection = 1;
        private int m_submitCount;

        /// <summary>Where the server prints one line per connection and per message (null: silent).</summary>
        public Action<string> Log;
        /// <summary>The clock used for calendar days and save times.</summary>
        public Func<DateTime> Now = () => DateTime.Now;

        public Server(string dataFile = null)
        {
            dataFile = dataFile ?? Path.Combine(AppContext.BaseDirectory, "serverdata.json");
            m_data = File.Exists(dataFile)
                ? JsonSerializer.Deserialize<ServerData>(File.ReadAllText(dataFile), new JsonSerializerOptions { IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true })
                : new ServerData();
            for (int i = 0; i < m_data.mails.Count; i++)
            {
                m_data.mails[i].mailid = i + 1;
            }
        }

        /// <summary>A copy of every message received so far, in order.</summary>
        public List<ReceivedMessage> Received
        {
            get { lock (m_received) { return new List<ReceivedMessage>(m_received); } }
        }

        /// <summary>Listens on 127.0.0.1; port 0 picks a free port. Returns the port.</summary>
        public int Start(int port)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer accept" }.Start();
            return ((IPEndPoint)m_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            m_listener?.Stop();
            lock (m_clients)
            {
                foreach (Socket s in m_clients)
                {
                    s.Close();
                }
                m_clients.Clear();
            }
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    Socket socket = m_listener.AcceptSocket();
                    int id = Interlocked.Increment(ref m_nextConnection) - 1;
                    lock (m_clients)
                    {
                        m_clients.Add(socket);
                    }
                    Log?.Invoke("connection " + id + " from " + socket.RemoteEndPoint);
                    new Thread(() => Serve(socket, id)) { IsBackground = true, Name = "GameServer client " + id }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(Socket socket, int id)
        {
            int dbid = 0;
            try
            {
                using (NetworkStream stream = new NetworkStream(socket, true))
                {
                    byte[] header = new byte[15];
                    while (ReadExactly(stream, header))
                    {
                        MsgHeaderData h = (MsgHeaderData)m_serializer.Deserialize(new MemoryStream(header), null, typeof(MsgHeaderData));
                        byte[] body = new byte[Math.Max(0, h.msg_size)];
                        if (h.msg_size < 0 || !ReadExactly(stream, body))
                        {
                            break;
                        }
                        Type type;
                        object msg = RequestTypes.TryGetValue(h.msg_type, out type) ? m_serializer.Deserialize(new MemoryStream(body), null, type) : null;
                        Log?.Invoke("[" + id + "] recv " + h.msg_type + " " + (msg == null ? "(unknown type)" : msg.GetType().Name));
                        List<(int Type, string Name, byte[] Frame)> replies = new List<(int Type, string Name, byte[] Frame)>();
                        lock (m_lock)
                        {
                            dbid = Handle(h.msg_type, msg, dbid, replies);
                        }
                        lock (m_received)
                        {
                            m_received.Add(new ReceivedMessage { Connection = id, DbId = dbid, Type = h.msg_type, Message = msg });
                        }
                        foreach ((int Type, string Name, byte[] Frame) reply in replies)
                        {
                            stream.Write(reply.Frame, 0, reply.Frame.Length);
                            Log?.Invoke("[" + id + "] send " + reply.Type + " " + reply.Name);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A reset socket, Stop(), or a body that does not decode ends this connection only.
                Log?.Invoke("connection " + id + ": " + e.Message);
            }
            lock (m_clients)
            {
                m_clients.Remove(socket);
            }
            Log?.Invoke("connection " + id + " closed");
        }

        private static bool ReadExactly(Stream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        /// <summary>Serializes one reply frame (header, then body) into the list to send.</summary>
        private void Reply(List<(int Type, string Name, byte[] Frame)> replies, int type, object msg)
        {
            MemoryStream body = new MemoryStream();
            m_serializer.Serialize(body, msg);
            MemoryStream frame = new MemoryStream();
            m_serializer.Serialize(frame, new MsgHeaderData { msg_type = type, msg_size = (int)body.Length });
            body.WriteTo(frame);
            replies.Add((type, msg.GetType().Name, frame.ToArray()));
        }

        private Player GetPlayer(int dbid)
        {
            Player p;
            if (!m_players.TryGetValue(dbid, out p))
            {
                p = new Player { DbId = dbid, Mails = Enumerable.Range(1, m_data.mails.Count).Select(i => (long)i).ToList() };
                m_players.Add(dbid, p);
            }
            return p;
        }

        private string NameOf(Player p)
        {
            if (!string.IsNullOrEmpty(p.Name))
            {
                return p.Name;
            }
            return p.Char != null && !string.IsNullOrEmpty(p.Char.charname) && p.Char.charname != "none" ? p.Char.charname : "Player" + p.DbId;
        }

        /// <summary>Handles one request; returns the connection's dbid (set by login).</summary>
        private int Handle(int type, object msg, int dbid, List<(int Type, string Name, byte[] Frame)> r)
        {
            Player p = GetPlayer(dbid);
            string now = Now().ToString("yyyy-MM-dd HH:mm:ss");
            switch (type)
            {
                case 10002:
                    {
                        string userid = ((C2GSLoginData)msg).userid ?? string.Empty;
                        if (!m_users.TryGetValue(userid, out dbid))
                        {
                            dbid = m_nextDbId++;
                            m_users.Add(userid, dbid);
                        }
                        p = GetPlayer(dbid);
                        p.LoginDays.Add(Now().Date);
                        Reply(r, 10003, new S2CLoginReturnData { userid = userid, dbid = dbid });
                        PushSave(p, r);
                        PushList(r, 124, m_data.notices, (n, i, c) => { n.curindex = i; n.totalcount = c; }, new GS2CSendNoticeData());
                        PushList(r, 145, m_data.systemnotices, (n, i, c) => { n.index = i; n.count = c; }, new GS2CSystemNoticeNotifyData());
                        break;
                    }
                case 1:
                    {
                        string name = ((C2GSChangeCharNameData)msg).charname;
                        bool taken = m_players.Values.Any(o => o.DbId != dbid && NameOf(o) == name);
                        int ret = string.IsNullOrEmpty(name) ? 2 : taken ? 1 : 0;
                        if (ret == 0)
                        {
                            p.Name = name;
                        }
                        Reply(r, 2, new GS2CChangeCharNameData { ret = ret, username = name ?? string.Empty });
                        break;
                    }
                case 100:
                    foreach (long id in p.Mails)
                    {
                        GS2CLoadMailReturnData mail = m_data.mails[(int)id - 1];
                        mail.totalcount = p.Mails.Count;
                        Reply(r, 101, mail);
                    }
                    break;
                case 102:
                    {
                        long id = ((C2GSGetMailData)msg).mailid;
                        if (p.Mails.Remove(id))
                        {
                            GS2CLoadMailReturnData mail = m_data.mails[(int)id - 1];
                            Reply(r, 103, new GS2CGetMailReturnData { mailid = id, rewardtype = mail.rewardtype, rewardvalue = mail.rewardvalue });
                        }
                        else
                        {
                            Reply(r, 103, new GS2CGetMailReturnData { mailid = -1, rewardtype = -1, rewardvalue = string.Empty });
                        }
                        break;
                    }
                case 104:
                    {
                        C2GSTaskSubmitData task = (C2GSTaskSubmitData)msg;
                        Reply(r, 105, new GS2CTaskSubmitReturnData { taskid = task.taskid ?? string.Empty, param = task.value, oldvalue = p.Char != null ? p.Char.exp : 0, newvalue = task.value });
                        break;
                    }
                case 120:
                case 122:
                    {
                        int rows = m_data.logonawards.Count;
                        int days = Math.Max(1, p.LoginDays.Count);
                        int day = rows == 0 ? days : (days - 1) % rows + 1;
                        bool applied = p.AppliedDay == Now().Date;
                        if (type == 120)
                        {
                            Reply(r, 121, new GS2CLoadLogonAwardReturnData { ret = applied ? 1 : 0, day = day });
                        }
                        else if (applied)
                        {
                            Reply(r, 123, new GS2CApplyLogonAwardReturnData { ret = 1, day = day, rewardpid = string.Empty });
                        }
                        else
                        {
                            GS2CApplyLogonAwardReturnData row = m_data.logonawards.Find(a => a.day == day) ?? new GS2CApplyLogonAwardReturnData();
                            p.AppliedDay = Now().Date;
                            Reply(r, 123, new GS2CApplyLogonAwardReturnData { ret = 0, day = day, rewardpid = row.rewardpid ?? string.Empty, rewardcount = row.rewardcount });
                        }
                        break;
                    }
                case 126:
                    {
                        PushList(r, 127, m_data.weekdayactivities, (a, i, c) => { a.curindex = i; a.totalcount = c; }, new GS2CQueryWeekdayActivityReturnData());
                        List<C2GSSubmitWeekdayData> mine = m_data.weekdayactivities.Select(a => Best(a.activityid, dbid)).Where(b => b != null).ToList();
                        for (int i = 0; i < mine.Count; i++)
                        {
                            Reply(r, 131, new GS2CMyWeekdayDataNotifyData { totalcount = mine.Count, curindex = i, activityid = mine[i].activityid, acttype = mine[i].acttype, roleid = mine[i].roleid ?? string.Empty, value = mine[i].value, rank = Ranking(mine[i].activityid).FindIndex(b => b.Key == dbid) + 1 });
                        }
                        break;
                    }
                case 128:
                    {
                        C2GSSubmitWeekdayData submit = (C2GSSubmitWeekdayData)msg;
                        string activity = submit.activityid ?? string.Empty;
                        if (!m_weekday.ContainsKey(activity))
                        {
                            m_weekday.Add(activity, new Dictionary<int, C2GSSubmitWeekdayData>());
                        }
                        C2GSSubmitWeekdayData best = Best(activity, dbid);
                        int before = best == null ? int.MinValue : best.value;
                        if (best == null || submit.value > best.value)
                        {
                            m_weekday[activity][dbid] = best = submit;
                        }
                        // The activity's goals: the next one above the best (-1 when all are reached),
                        // and a notice for each goal this result reached first.
                        GS2CQueryWeekdayActivityReturnData a = m_data.weekdayactivities.Find(w => w.activityid == activity);
                        int[] goals = a == null ? new int[0] : new[] { a.condition1, a.condition2, a.condition3 };
                        Reply(r, 135, new GS2CLoadWeekdayUpperValueReturnData { activityid = activity, sn = (++m_submitCount).ToString(), dbid = dbid, value = goals.Where(g => g > best.value).DefaultIfEmpty(-1).First() });
                        for (int k = 0; k < goals.Length; k++)
                        {
                            if (before < goals[k] && goals[k] <= best.value)
                            {
                                Reply(r, 132, new GS2CWeekdayActivityFulfillData { activityid = activity, progress = k + 1, title = a.title ?? string.Empty, content = "Goal " + (k + 1) + ": " + goals[k] });
                            }
                        }
                        break;
                    }
                case 129:
                    {
                        List<KeyValuePair<int, C2GSSubmitWeekdayData>> ranking = Ranking(((C2GSQueryWeekdayRankData)msg).activityid);
                        for (int i = 0; i < ranking.Count; i++)
                        {
                            C2GSSubmitWeekdayData s = ranking[i].Value;
                            Reply(r, 130, new GS2CQueryWeekdayRankReturnData { totalcount = ranking.Count, curindex = i, activityid = s.activityid, acttype = s.acttype, roleid = s.roleid ?? string.Empty, charname = NameOf(GetPlayer(ranking[i].Key)), dbid = ranking[i].Key, rank = i + 1, value = s.value });
                        }
                        break;
                    }
                case 133:
                    {
                        Player o = GetPlayer(((C2GSQueryWeekdayPlayerInfoData)msg).dbid);
                        C2GSSaveCharInfoData c = o.Char ?? new C2GSSaveCharInfoData();
                        Reply(r, 134, new GS2CQueryWeekdayPlayerInfoReturnData { dbid = o.DbId, level = c.level, bestscore = c.bestscroe, bestdistance = c.bestdistance, bestmoney = c.bestmoney, gold = c.gold, diamond = c.diamond, charname = NameOf(o) });
                        break;
                    }
                case 150: p.Char = (C2GSSaveCharInfoData)msg; p.Times["150"] = now; break;
                case 152: p.Roles = (C2GSSaveBuyRoleInfoData)msg; p.Times["152"] = now; break;
                case 153: p.Scenes = (C2GSSaveSceneInfoData)msg; p.Times["153"] = now; break;
                case 154: p.ShopItems = (C2GSSaveShopItemInfoData)msg; p.Times["154"] = now; break;
                case 155: p.Treasures = (C2GSSaveTreasureInfoData)msg; p.Times["155"] = now; break;
                case 151:
                    {
                        C2GSSaveAchievementInfoData a = (C2GSSaveAchievementInfoData)msg;
                        p.Achievements[a.achieveid ?? string.Empty] = a;
                        p.Times["151:" + a.achieveid] = now;
                        break;
                    }
                case 156:
                    {
                        C2GSSaveItemData item = (C2GSSaveItemData)msg;
                        p.Items[item.pid ?? string.Empty] = item;
                        p.Times["156:" + item.pid] = now;
                        break;
                    }
                case 10001:
                case 110: case 111: case 112: case 113: case 114: case 115: case 116: case 140:
                    break;
                default:
                    Log?.Invoke("unknown message type " + type + ": no reply");
                    break;
            }
            return dbid;
        }

        /// <summary>
        /// Sends one message per row with its index and the total; with no rows, one message with
        /// total 0 (the client treats total 0 as an empty, finished list).
        /// </summary>
        private void PushList<T>(List<(int Type, string Name, byte[] Frame)> r, int type, List<T> rows, Action<T, int, int> setIndex, T empty)
        {
            if (rows.Count == 0)
            {
                Reply(r, type, empty);
            }
            for (int i = 0; i < rows.Count; i++)
            {
                setIndex(rows[i], i, rows.Count);
                Reply(r, type, rows[i]);
            }
        }

        /// <summary>
        /// The kept save: 161 per achievement, 162-165, 166 per item, then 160 last (the client merges
        /// on 160). Nothing kept: 160 with ret 1 only, so the client keeps its local save.
        /// </summary>
        private void PushSave(Player p, List<(int Type, string Name, byte[] Frame)> r)
        {
            C2GSSaveCharInfoData c = p.Char;
            if (c == null)
            {
                Reply(r, 160, new GS2CSyncCharInfoData { ret = 1, dbid = p.DbId, charname = string.Empty, curroleid = string.Empty, cursceneid = string.Empty, savetime = string.Empty });
                return;
            }
            List<C2GSSaveAchievementInfoData> achievements = p.Achievements.Values.ToList();
            if (achievements.Count == 0)
            {
                Reply(r, 161, new GS2CSyncAchievementInfoData { AchievementID = string.Empty, savetime = string.Empty });
            }
            for (int i = 0; i < achievements.Count; i++)
            {
                C2GSSaveAchievementInfoData a = achievements[i];
                Reply(r, 161, new GS2CSyncAchievementInfoData { TotalCount = achievements.Count, curIndex = i, AchievementID = a.achieveid, curProgress = a.curprogress, totalProgress = a.totalprogress, isget = a.isget, savetime = p.Times["151:" + a.achieveid], version = a.version });
            }
            Reply(r, 162, p.Roles == null ? new GS2CSyncBuyRoleInfoData { ret = 1 } : new GS2CSyncBuyRoleInfoData { info = p.Roles.info, savetime = p.Times["152"], version = p.Roles.version });
            Reply(r, 163, p.Scenes == null ? new GS2CSyncSceneInfoData { ret = 1 } : new GS2CSyncSceneInfoData { info = p.Scenes.info, savetime = p.Times["153"], version = p.Scenes.version });
            Reply(r, 164, p.ShopItems == null ? new GS2CSyncShopItemInfoData { ret = 1 } : new GS2CSyncShopItemInfoData { info = p.ShopItems.info, savetime = p.Times["154"], version = p.ShopItems.version });
            Reply(r, 165, p.Treasures == null ? new GS2CSyncTreasureInfoData { ret = 1 } : new GS2CSyncTreasureInfoData { info = p.Treasures.info, savetime = p.Times["155"], version = p.Treasures.version });
            List<C2GSSaveItemData> items = p.Items.Values.ToList();
            if (items.Count == 0)
            {
                Reply(r, 166, new GS2CSyncItemData { dbid = p.DbId, pid = string.Empty, savetime = string.Empty });
            }
            for (int i = 0; i < items.Count; i++)
            {
                C2GSSaveItemData item = items[i];
                Reply(r, 166, new GS2CSyncItemData { TotalCount = items.Count, curIndex = i, dbid = p.DbId, pid = item.pid, count = item.count, level = item.level, type = item.type, savetime = p.Times["156:" + item.pid], version = item.version });
            }
            Reply(r, 160, new GS2CSyncCharInfoData { ret = 0, dbid = p.DbId, level = c.level, exp = c.exp, bestscore = c.bestscroe, bestdistance = c.bestdistance, gold = c.gold, diamond = c.diamond, charname = p.Name ?? c.charname ?? string.Empty, curroleid = c.currole ?? string.Empty, cursceneid = c.curscene ?? string.Empty, savetime = p.Times["150"], version = c.version });
        }

        private C2GSSubmitWeekdayData Best(string activity, int dbid)
        {
            Dictionary<int, C2GSSubmitWeekdayData> byDbId;
            C2GSSubmitWeekdayData best = null;
            if (activity != null && m_weekday.TryGetValue(activity, out byDbId))
            {
                byDbId.TryGetValue(dbid, out best);
            }
            return best;
        }

        /// <summary>The best value per dbid for one activity, highest first.</summary>
        private List<KeyValuePair<int, C2GSSubmitWeekdayData>> Ranking(string activity)
        {
            Dictionary<int, C2GSSubmitWeekdayData> byDbId;
            if (activity == null || !m_weekday.TryGetValue(activity, out byDbId))
            {
                return new List<KeyValuePair<int, C2GSSubmitWeekdayData>>();
            }
            return byDbId.OrderByDescending(b => b.Value.value).ThenBy(b => b.Key).ToList();
        }
    }
}
