using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DataSource;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Jobs A1–A5: the start, the tables, the user's save, the login and the local settings.
/// </summary>
public class StartTests
{
    [Fact]
    public void A1_LauncherReachesTheEndOfLogin()
    {
        World.Reset();
        Program.Run(new[] { World.persistent, "4" });
        string log = World.log.ToString();
        Assert.Contains("Export>", log);
        Assert.Contains("-------->Open UI:UILogin", log);
        Assert.Contains("GS2C_LOAD_LOGON_AWARD_RETURN", log);
        Assert.Contains("-------->Open UI:UILogonAward", log);
        Assert.True(User.main.IsLogin);
    }

    [Fact]
    public void A2_TablesLoadFromTheShippedDataAndAnAbsentTableLogsItsFailure()
    {
        World.Reset();
        Assert.Equal("127.0.0.1", CDataMngr.GetConfig().IP);
        Assert.NotNull(CDataMngr.GetItemData("Money_Gold"));
        Assert.Equal(ItemType.Treasure, CDataMngr.GetItemData("Treasure_Compass").itemType);
        Assert.NotEmpty(CDataMngr.roleDict);
        Assert.NotEqual("", CDataMngr.GetString("Shop_Clew04"));

        MethodInfo load = typeof(CDataMngr).GetMethod("LoadDataTable", BindingFlags.NonPublic | BindingFlags.Instance);
        object mngr = Activator.CreateInstance(typeof(CDataMngr), true);
        load.Invoke(mngr, new object[] { (Func<string, bool>)new TableHelp().LoadData, "data/absent" });
        Assert.Contains("data/absent.xml load failed", World.log.ToString());
    }

    [Fact]
    public void A3_NewUserIsSavedAndReadBackOnlyOnceTheSaveFlagIsSet()
    {
        World.Reset();
        User user = NewUser();
        Assert.Equal(100, user.itemMngr.Count("Money_Diamond"));
        Assert.Equal(1000, user.itemMngr.Count("Money_Gold"));
        Assert.NotEmpty(user.roles);
        string file = Path.Combine(World.persistent, "user.dat");

        user.Save();
        Assert.False(File.Exists(file));

        user.enableSave = true;
        user.itemMngr.Add("Money_Gold", 5);
        user.Save();
        Assert.True(File.Exists(file));

        PlayerLoop.Reset();
        User again = NewUser();
        Assert.Equal(1005, again.itemMngr.Count("Money_Gold"));
        Assert.Equal(1, again.version);
    }

    [Fact]
    public void A4_LoginSetsTheDbidAndASecondDeviceGetsTheKeptSave()
    {
        World.Reset();
        User user = NewUser();
        Assert.True(Login());
        Assert.True(user.IsLogin);
        int dbid = user.DBID;
        Assert.True(dbid > 0);

        // The saved copy goes up at the next login (150–156 are sent once the version is above 0).
        user.info.BestScore = 777;
        user.ForceSave();
        int seen = World.server.Received.Count;
        EasyNet.GSLinker.GetInstance().Finit();
        Assert.True(Login());
        PlayerLoop.RunFrames(30);
        Assert.Contains(World.server.Received.Skip(seen), m => m.Type == 150 && ((NetMsg.C2GSSaveCharInfoData)m.Message).bestscroe == 777);

        // Same player on a new device: the server's newer copy is merged on 160.
        string id = SystemInfo.deviceUniqueIdentifier;
        World.Reset();
        SystemInfo.deviceUniqueIdentifier = id;
        User fresh = NewUser();
        Assert.Equal(0, fresh.info.BestScore);
        Assert.True(Login());
        Assert.True(PlayerLoop.RunUntil(() => fresh.info.BestScore == 777, 5));
        Assert.Equal(dbid, fresh.DBID);
    }

    [Fact]
    public void A4_OfflineModeAndNoServerAnswerFalse()
    {
        World.Reset();
        User user = NewUser();
        user.ClientType = (int)User.ClientTypeEnum.ENTER_SINGLE_MODE;
        Assert.False(Login());
        Assert.False(user.net.IsConnected());

        user.ClientType = (int)User.ClientTypeEnum.ENTER_NET_MODE;
        FieldInfo port = typeof(Config).GetField("m_port", BindingFlags.NonPublic | BindingFlags.Instance);
        port.SetValue(CDataMngr.GetConfig(), FreePort());
        try
        {
            Assert.False(Login());
        }
        finally
        {
            port.SetValue(CDataMngr.GetConfig(), World.port);
        }
    }

    static int FreePort()
    {
        var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        int p = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return p;
    }

    enum Key { Tab }

    [Fact]
    public void A5_LocalSettingsSurviveARestart()
    {
        World.Reset();
        new LocalData(Key.Tab).SetInt(3);
        GuideFlags flags = new GameObject("flags").AddComponent<GuideFlags>();
        PlayerLoop.RunFrames(1);
        flags.Add(GuideID.Welcome);

        PlayerLoop.Reset();
        Assert.Equal(3, new LocalData(Key.Tab).GetInt());
        GuideFlags again = new GameObject("flags").AddComponent<GuideFlags>();
        PlayerLoop.RunFrames(1);
        Assert.True(again.Has(GuideID.Welcome));
        Assert.False(again.Has(GuideID.Fly));
    }
}
