/*
 * Tests the game's start, from launch through login, using the World helpers. World.Reset empties
 * the persistent folder and sets a new log and device id. StartGame runs the first scene up to the
 * menu, Restart rebuilds it on the same folder, and Login presses the login button and waits for
 * the award view. Checks read the console text in World.log, the messages the server received, and
 * User.main. Each test begins with Reset or StartGame because one world is shared by the whole
 * process.
 */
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
    public void A1_LauncherReachesTheEndOfLoginAndActsOnTypedLines()
    {
        World.Reset();
        // Program.Run reads these lines from standard input. "press Nowhere" names nothing on
        // screen, so it must log an input error without ending the run, and the two presses after
        // it still act on the award view and the home page.
        Console.SetIn(new StringReader("wait 2\nlook\npress Nowhere\npress OnApplyClick\npress OnShopClicked\n"));
        Program.Run(new[] { World.persistent, "5" });
        string log = World.log.ToString();
        Assert.Contains("Export>", log);
        Assert.Contains("-------->Open UI:UILogin", log);
        Assert.Contains("GS2C_LOAD_LOGON_AWARD_RETURN", log);
        Assert.Contains("-------->Open UI:UILogonAward", log);
        Assert.True(User.main.IsLogin);

        // The screen looked at, a name not on it, the award view's button and the home page's.
        Assert.Contains("Top:\n  UILogonAward\n", log);
        Assert.Contains("      OnApplyClick *\n", log);
        Assert.Contains("[input] Nowhere is not on screen", log);
        Assert.Contains(World.server.Received, m => m.Type == 122 && m.DbId == User.main.DBID);
        Assert.Contains("shop (UINavigationPage)", log);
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

        // LoadDataTable is private, so it is called by reflection on a separate CDataMngr made
        // through its non-public constructor, and only that instance tries the absent table.
        MethodInfo load = typeof(CDataMngr).GetMethod("LoadDataTable", BindingFlags.NonPublic | BindingFlags.Instance);
        object mngr = Activator.CreateInstance(typeof(CDataMngr), true);
        load.Invoke(mngr, new object[] { (Func<string, bool>)new TableHelp().LoadData, "data/absent" });
        Assert.Contains("data/absent.xml load failed", World.log.ToString());
    }

    [Fact]
    public void A3_NewUserIsSavedAndReadBackOnlyOnceTheSaveFlagIsSet()
    {
        World.StartGame();
        User user = User.main;
        Assert.Equal(100, user.itemMngr.Count("Money_Diamond"));
        Assert.Equal(1000, user.itemMngr.Count("Money_Gold"));
        Assert.NotEmpty(user.roles);
        string file = Path.Combine(World.persistent, "user.dat");

        user.Save();
        // enableSave is still false, so Save writes nothing and user.dat must not exist yet.
        Assert.False(File.Exists(file));

        user.enableSave = true;
        user.itemMngr.Add("Money_Gold", 5);
        user.Save();
        Assert.True(File.Exists(file));

        World.Restart();
        // The 1000 starting gold plus the 5 added before the enabled save gives 1005, which proves
        // the restart read the file back.
        Assert.Equal(1005, User.main.itemMngr.Count("Money_Gold"));
        Assert.Equal(1, User.main.version);
    }

    [Fact]
    public void A4_LoginSetsTheDbidAndASecondDeviceGetsTheKeptSave()
    {
        World.StartGame();
        World.Login();
        Assert.True(User.main.IsLogin);
        int dbid = User.main.DBID;
        Assert.True(dbid > 0);

        // The saved copy goes up at the next login (150–156 are sent once the version is above 0).
        User.main.info.BestScore = 777;
        User.main.enableSave = true;
        User.main.ForceSave();
        // Messages already received are counted so the next check only looks at those sent after
        // this restart's login.
        int seen = World.server.Received.Count;
        World.Restart();
        World.Login();
        Assert.Contains(World.server.Received.Skip(seen), m => m.Type == 150 && ((NetMsg.C2GSSaveCharInfoData)m.Message).bestscroe == 777);

        // Same player on a new device: the server's newer copy is merged on 160.
        string id = SystemInfo.deviceUniqueIdentifier;
        // Reset empties the persistent folder and draws a new device id. Putting the old id back
        // makes the restart a fresh install with the same identity, so the best score starts at 0
        // and 777 can only come from the server.
        World.Reset();
        SystemInfo.deviceUniqueIdentifier = id;
        World.Restart();
        Assert.Equal(0, User.main.info.BestScore);
        World.Login();
        Assert.True(World.Wait(() => User.main.info.BestScore == 777));
        Assert.Equal(dbid, User.main.DBID);
    }

    [Fact]
    public void A4_WithNoServerThePromptLeadsToOfflineMode()
    {
        World.StartGame();
        FieldInfo port = typeof(Config).GetField("m_port", BindingFlags.NonPublic | BindingFlags.Instance);
        // The config's private port is pointed at a port with no listener so that the connection
        // fails. The finally block restores World.port so that later tests reach the server again.
        port.SetValue(CDataMngr.GetConfig(), FreePort());
        try
        {
            Press("LoginNormal");
            Assert.True(World.Wait(() => World.log.ToString().Contains("-------->Open UI:UINetConnectPrompt"), 10));
        }
        finally
        {
            port.SetValue(CDataMngr.GetConfig(), World.port);
        }
        Assert.False(User.main.IsLogin);

        // Offline, a login answers false at once: the inbox stays unconnected and asks nothing.
        Press("ContinueOnClick");
        Assert.Equal((int)User.ClientTypeEnum.ENTER_SINGLE_MODE, User.main.ClientType);
        int seen = World.server.Received.Count;
        Press("OnEnterMail");
        Assert.Equal("未连接！！", Shown<mail_ui>().USERID.text);
        Assert.False(User.main.net.IsConnected());
        // An unchanged count shows the offline mail view sent nothing to the server.
        Assert.Equal(seen, World.server.Received.Count);
    }

    static int FreePort()
    {
        // Port 0 lets the system choose an unused port, and the listener stops at once so nothing
        // is left listening there.
        var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        int p = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return p;
    }

    /// <summary>
    /// This local enum gives LocalData a key used only by this test.
    /// </summary>
    enum Key { Tab }

    [Fact]
    public void A5_LocalSettingsSurviveARestart()
    {
        World.StartGame();
        new LocalData(Key.Tab).SetInt(3);
        Find<GuideFlags>().Add(GuideID.Welcome);
        // A new user's start clears them all: the user is kept first.
        User.main.enableSave = true;
        User.main.ForceSave();

        World.Restart();
        Assert.Equal(3, new LocalData(Key.Tab).GetInt());
        Assert.True(Find<GuideFlags>().Has(GuideID.Welcome));
        // Fly was never added, so the restart must keep only the flags that were set.
        Assert.False(Find<GuideFlags>().Has(GuideID.Fly));
    }
}
