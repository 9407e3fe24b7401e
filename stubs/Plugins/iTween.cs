// Stand-in for the iTween animation plug-in, written from how the game calls it: each Move/Rotate/
// Scale call adds an iTween component to the target that, in Update, moves the world position,
// the local Euler angles or the local scale from a start to an end value over "time" seconds of
// scaled time, then removes itself; Stop removes them all. "To" goes from the current value to the
// given one, "From" jumps to the given value and comes back, "Add" goes by the given "amount" (a
// move in the target's own axes). The game asks only for linear easing and no looping.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
    }

    public enum LoopType
    {
        none,
    }

    private enum Channel
    {
        Position,
        Rotation,
        Scale,
    }

    private Channel m_channel;
    private Vector3 m_from;
    private Vector3 m_to;
    private float m_time;
    private float m_elapsed;

    /// <summary>Pairs of key and value into a table, e.g. Hash("time", 1f, "position", p).</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 current = target.transform.position;
        Launch(target, args, Channel.Position, current, (Vector3)args["position"]);
    }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Vector3 current = target.transform.position;
        Launch(target, args, Channel.Position, (Vector3)args["position"], current);
    }

    public static void MoveAdd(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Launch(target, args, Channel.Position, t.position, t.position + t.rotation * (Vector3)args["amount"]);
    }

    /// <summary>Turns each axis the short way round to the given Euler angles.</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Vector3 current = target.transform.localEulerAngles;
        Vector3 goal = (Vector3)args["rotation"];
        Vector3 to = new Vector3(current.x + ShortAngle(goal.x - current.x),
            current.y + ShortAngle(goal.y - current.y), current.z + ShortAngle(goal.z - current.z));
        Launch(target, args, Channel.Rotation, current, to);
    }

    public static void RotateFrom(GameObject target, Hashtable args)
    {
        Vector3 current = target.transform.localEulerAngles;
        Launch(target, args, Channel.Rotation, (Vector3)args["rotation"], current);
    }

    public static void RotateAdd(GameObject target, Hashtable args)
    {
        Vector3 current = target.transform.localEulerAngles;
        Launch(target, args, Channel.Rotation, current, current + (Vector3)args["amount"]);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Channel.Scale, target.transform.localScale, (Vector3)args["scale"]);
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Launch(target, args, Channel.Scale, (Vector3)args["scale"], target.transform.localScale);
    }

    public static void ScaleAdd(GameObject target, Hashtable args)
    {
        Vector3 current = target.transform.localScale;
        Launch(target, args, Channel.Scale, current, current + (Vector3)args["amount"]);
    }

    /// <summary>Ends every tween on the object where it stands.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            Destroy(tween);
        }
    }

    private static void Launch(GameObject target, Hashtable args, Channel channel, Vector3 from, Vector3 to)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_channel = channel;
        tween.m_from = from;
        tween.m_to = to;
        tween.m_time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.Apply(0f);
    }

    private static float ShortAngle(float delta)
    {
        delta %= 360f;
        if (delta > 180f)
        {
            delta -= 360f;
        }
        else if (delta < -180f)
        {
            delta += 360f;
        }
        return delta;
    }

    protected void Update()
    {
        m_elapsed += Time.deltaTime;
        float t = m_time > 0f ? Mathf.Min(1f, m_elapsed / m_time) : 1f;
        Apply(t);
        if (t >= 1f)
        {
            Destroy(this);
        }
    }

    private void Apply(float t)
    {
        Vector3 value = m_from + (m_to - m_from) * t;
        switch (m_channel)
        {
            case Channel.Position:
                transform.position = value;
                break;
            case Channel.Rotation:
                transform.localEulerAngles = value;
                break;
            case Channel.Scale:
                transform.localScale = value;
                break;
        }
    }
}
