/// <summary>
/// 邮件奖励类型: the rewardtype of a mail, with the value strings mail_ui decodes for each.
/// </summary>
public enum RewardType
{
    ITEM,       //"(pid,count)"
    ROLE,       //"roleid", or "roleid|(pid,count)" given instead when owned
    EXP,        //"count"
    TREASURE,   //"pid", or "pid|(pid,count)" given instead when owned
}
