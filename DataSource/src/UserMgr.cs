/// <summary>
/// 用户管理的返回值: 0 means the request succeeded (User.CompleteQuestCost returns 0 or 1).
/// </summary>
public static class UserMgr
{
    public enum New_User_Error
    {
        ERROR_NEW_USER_OK = 0,
    }
}
