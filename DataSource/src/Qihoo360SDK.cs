/*
 * Forwards login, purchase, use, level, task, role-name and event reports to the current Android
 * activity by method name. Each method fetches the static currentActivity field of
 * com.unity3d.player.UnityPlayer and invokes a Java method on it with the given arguments. The
 * methods keep no state and can be called in any order. The using blocks release both Java
 * references after each call.
 */
using UnityEngine;

public class Qihoo360SDK{
    public static void Login ()
    {
        using ( AndroidJavaClass jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) ){
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Calls DoLogin with no arguments; the activity must define a method with that
                // exact name.
                jo.Call("DoLogin");
            }
        }
    }
    public static void buy(string name, string type, int number, string coinType, int coin)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Arguments go in this order, boxed into an object array. The two ints reach Java
                // as int values, so DoBuy must take String, String, int, String, int.
                jo.Call("DoBuy",new object[]{name,type,number,coinType,coin});
            }
        }
    }
    public static void Use (string name, string type, int number, string coinType, int coin)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Same argument layout as buy, sent to DoUse instead.
                jo.Call("DoUse",new object[]{name,type,number,coinType,coin});
            }
        }
    }
    public static void StartLevel(string levelName)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Passes the level name as the single String argument; FinishLevel sends the same
                // shape to DoFinishLevel.
                jo.Call("DoStartLevel",new object[]{ levelName });
            }
        }
    }
    public static void FinishLevel(string levelName)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("DoFinishLevel",new object[]{ levelName });
            }
        }
    }
    public static void FinishTask(string taskId)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("DoFinishTask",new object[]{ taskId });
            }
        }
    }
    public static void RoleName(string roleName)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("DoRoleName",new object[]{ roleName });
            }
        }
    }
    public static void EventDefine( string eventId, string key, string value )
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Sends eventId, key and value as three strings to DoEvent; this is the only
                // method whose Java name is not its own C# name prefixed with Do.
                jo.Call("DoEvent",new object[]{ eventId, key, value });
            }
        }
    }
}
