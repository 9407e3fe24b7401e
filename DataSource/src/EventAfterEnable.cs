/*
 * Raises the event once a set amount of time or run distance has passed since the component was
 * last enabled. OnEnable records the starting clock or distance. Update then compares progress
 * against finalValue and raises on every frame after the threshold is crossed.
 */
using UnityEngine;

public class EventAfterEnable : EventBase
{
    public enum Mode
    {
        Time,
        Distance,
        DistanceRisingFly,
    }

    public Mode mode = Mode.Distance;
    public float value = 0;

    private float m_beginValue = 0;

    private float finalValue
    {
        get
        {
            // DistanceRisingFly adds the snapshot's revive fly distance effect. For example, a
            // value of 100 with an offset of 30 requires 130.
            if( mode == Mode.DistanceRisingFly )
            {
                var snapshot = User.main.snapshot;
                var offset = snapshot.Get(DataSource.EffectType.REVIVE_FLY_DISTANCE);
                return value + offset;
            }

            return value;
        }
    }

    private void OnEnable()
    {
        switch (mode)
        {
            case Mode.Distance:
            case Mode.DistanceRisingFly:
                m_beginValue = GameScore.playerRunDistance;
                break;

            case Mode.Time:
                m_beginValue = Time.time;
                break;
        }
    }

    private void Update()
    {
        switch (mode)
        {
            case Mode.Distance:
            case Mode.DistanceRisingFly:
                // A final distance of zero or less never raises. Time mode has no such guard, so a
                // value of 0 raises on the next frame.
                if (finalValue > 0f && (GameScore.playerRunDistance - m_beginValue > finalValue))
                {
                    Raise();
                }
                break;

            case Mode.Time:
                if (m_beginValue + finalValue < Time.time)
                {
                    Raise();
                }
                break;
        }
    }
}
