/// <summary>
/// The type argument of User.MessageBox: 0 and 1 offer the gold or diamond shop; Ok shows only
/// the OK button.
/// </summary>
public static class MessageBoxType
{
    public const int Ok = 2;
}
