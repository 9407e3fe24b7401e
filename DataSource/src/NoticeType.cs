/// <summary>
/// 公告类型
/// </summary>
public enum NoticeType
{
    NORMAL,
    SYSTEM,
}
