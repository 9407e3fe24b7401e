/*
 * Issues one player motion command, left, right, jump or wallow, chosen by type.
 */
using UnityEngine;

public class CmdPlayerMove : CmdBase
{
    public enum MoveType
    {
        Left,
        Right,

        Jump,
        Wallow,
    }

    /// <summary>
    /// Selects which motion call OnDo makes.
    /// </summary>
    public MoveType type;

    protected override void OnDo()
    {
        // Without a main player, the command does nothing.
        if (null == Player.main) return;

        var motion = Player.main.motion;
        switch(type)
        {
            case MoveType.Jump: motion.Jump(); break;
            case MoveType.Left: motion.MoveLeft(); break;
            case MoveType.Right: motion.MoveRight(); break;
            case MoveType.Wallow: motion.Wallow(); break; 
        }
    }
}
