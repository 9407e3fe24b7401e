/*
 * Derives two speed multipliers from how long the current run has lasted, a motion scale and an
 * action scale, and eases both after a revive. Each frame while a Game exists, Update counts the
 * revive cooldown down and advances the run clock only when no cooldown is active and the state is
 * Run. It then turns the remaining cooldown into a 0→1 ramp and stores both scales. OnGameRising
 * starts a 15 second cooldown, while OnGameRestart or a missing Game zeroes every clock. The
 * static sharedData property copies all five fields out of, or back into, the singleton as one
 * snapshot.
 */
using UnityEngine;

public class CalcTimeScale : SingleBehaviour<CalcTimeScale>
{
    /// <summary>
    /// Length in seconds of the post-revive ramp: StartSlowSpeedTween sets risingClock to it, and
    /// CalcRisingScale divides by it.
    /// </summary>
    const float risingCooldown = 15f;
    /// <summary>
    /// x10速度时的 x倍 时间流速
    /// </summary>
    const float vMin = 10f;
    /// <summary>
    /// x30速度时 x倍 流速
    /// </summary>
    const float vMax = 30f;
    /// <summary>
    /// Quadratic in run seconds that CalcMotionTimeScale divides by vMin: t=0 gives v≈9.814 (scale
    /// ≈0.981), t=100 gives ≈23.865 (≈2.386), t=240 gives ≈28.00 (≈2.80).
    /// </summary>
    const double A = -0.0004623809;
    const double B = 0.1867476;
    const double C = 9.81371478;

    const float D = 0.00125f;

    /// <summary>
    /// 计算x倍时间流速
    /// </summary>
    /// <param name="time">速度时间</param>
    /// <returns></returns>
    static float CalcMotionTimeScale(float time)
    {
        // Negative clocks evaluate as 0, and anything past 240 s evaluates as 240, so the curve is
        // only used on that range.
        time = Mathf.Clamp(time, 0, 240f);
        // The result is relative to vMin, and the capped branch returns vMax/vMin (30/10 = 3).
        double v = A * (time * time) + B * time + C;
        // 限速
        if (v >= vMax) return 3f;
        else return (float)v / vMin;
    }

    public bool debugAddTime = false;

    /// <summary>
    /// Seconds spent in Run state outside any revive cooldown; this drives both curves.
    /// </summary>
    [SerializeField]
    private float localClock;
    /// <summary>
    /// Seconds left in the revive cooldown, counted down to 0 each frame; a value above 0 means a
    /// revive blend is active.
    /// </summary>
    [SerializeField]
    private float risingClock;
    /// <summary>
    /// 0 right after a revive, rising linearly to 1 as the cooldown ends; used to blend both
    /// scales.
    /// </summary>
    [SerializeField]
    private float risingScale = 1;
    [SerializeField]
    private float motionTimeScale = 1;
    [SerializeField]
    private float actionTimeScale = 1;

    /// <summary>
    /// The getter builds a new snapshot on each call, and the setter overwrites the live fields.
    /// Both read or write through the singleton, so it must exist.
    /// </summary>
    public static SharedData sharedData
    {
        get
        {
            return new SharedData()
            {
                localClock = SingleBehaviour<CalcTimeScale>.main.localClock,
                risingClock = SingleBehaviour<CalcTimeScale>.main.risingClock,
                risingScale = SingleBehaviour<CalcTimeScale>.main.risingScale,
                motionTimeScale = SingleBehaviour<CalcTimeScale>.main.motionTimeScale,
                actionTimeScale = SingleBehaviour<CalcTimeScale>.main.actionTimeScale
            };
        }
        set
        {
            SingleBehaviour<CalcTimeScale>.main.localClock = value.localClock;
            SingleBehaviour<CalcTimeScale>.main.risingClock = value.risingClock;
            SingleBehaviour<CalcTimeScale>.main.risingScale = value.risingScale;
            SingleBehaviour<CalcTimeScale>.main.motionTimeScale = value.motionTimeScale;
            SingleBehaviour<CalcTimeScale>.main.actionTimeScale = value.actionTimeScale;
        }
    }


    void OnEnable()
    {
        GameEvents.OnGameRestart += OnGameRestart;
        GameEvents.OnGameRising += OnGameRising;
    }
    void OnDisable()
    {
        GameEvents.OnGameRestart -= OnGameRestart;
        GameEvents.OnGameRising -= OnGameRising;
    }
    void Update()
    {
        // With no Game running, the clocks are zeroed every frame, so the next game starts from
        // zero.
        if (null == Game.main)
        {
            Reset();
            return;
        }
        // The order matters: the cooldown is updated first so LocalClockLogic and CalcRisingScale
        // see this frame's value, and the ramp is computed before either scale reads it.
        RisingClockLogic();
        LocalClockLogic();
        CalcRisingScale();
        // The static accessor ends in GetMotionTimeScale, which writes motionTimeScale itself.
        // This assignment stores the same result, or 1 outside Run.
        motionTimeScale = currentMotionTimeScale;
        actionTimeScale = GetActionTimeScale();
    }


    void Reset()
    {
        this.localClock = 0;
        this.risingClock = 0;
        this.risingScale = 1;
        this.motionTimeScale = 1;
        this.actionTimeScale = 1;
    }


    void OnGameRestart()
    {
        Reset();
    }
    void OnGameRising()
    {
        CalcTimeScale.StartSlowSpeedTween();
    }


    public static void StartSlowSpeedTween()
    {
        SingleBehaviour<CalcTimeScale>.main.risingClock = risingCooldown;
    }
    void LocalClockLogic()
    {
        // The run clock is frozen during a revive cooldown and outside Run, so the base curves
        // stop advancing then.
        if (0 >= this.risingClock)
        {
            if (Game.gameState == GameState.Run)
            {
                this.localClock = this.localClock + Time.deltaTime;
            }
        }
    }

    void RisingClockLogic()
    {
        if (0 < this.risingClock)
        {
            this.risingClock -= Time.deltaTime;
        }
        else
        {
            // An overshoot below zero (e.g. 0.01 − 0.02) is left for one frame and snapped to 0 on
            // the next.
            this.risingClock = 0;
        }

    }
    void CalcRisingScale()
    {
        if (0 < this.risingClock)
        {
            // Example: right after a revive risingClock=15 → 0; at 7.5 → 0.5; it reaches 1 once
            // the clock is gone.
            this.risingScale = 1 - this.risingClock / risingCooldown;
        }
        else
        {
            this.risingScale = 1;
        }
    }
    float GetMotionTimeScale()
    {
        // Outside Run the neutral 1 is returned without touching the stored field.
        if (Game.gameState != GameState.Run)
        {
            return 1;
        }
        this.motionTimeScale = CalcMotionTimeScale(this.localClock);
        // An enabled override replaces the curve value outright and skips both the revive blend
        // and plusTimeScale.
        if (PlayerMotionOption.enableOverrideTimeScale)
        {
            this.motionTimeScale = PlayerMotionOption.overrideTimeScale;
        }
        else
        {
            if (0 < risingClock)
            {
                float rt = CalcMotionTimeScale(0f);
                // Blends from the t=0 value toward the current one. Example: rt≈0.981, curve
                // 2.386, risingScale 0.5 → ≈1.684.
                motionTimeScale = rt + (motionTimeScale - rt) * risingScale;
            }
            // The player bonus is added after the blend, so it applies in full even during a
            // cooldown.
            this.motionTimeScale += PlayerMotionOption.plusTimeScale;
        }
        return this.motionTimeScale;
    }

    /// <summary>
    /// 获取翻滚、砸地速度的time scale值
    /// </summary>
    /// <returns></returns>
    float GetActionTimeScale()
    {
        if (Game.gameState != GameState.Run)
        {
            return 1;
        }
        else
        {
            // Only the upper end is clamped. x=0 gives ≈1.293, x=100 ≈1.840, x=240 ≈2.202.
            float x = Mathf.Min(240, this.localClock);
            float v = (-1.2e-05f * x * x + 0.006666f * x + 1.293345f);
            if (0 < this.risingClock)
            {
                // Unlike the motion scale, this blends from a flat 1, so right after a revive
                // (risingScale 0) the action speed is exactly 1.
                return 1 + (v - 1) * this.risingScale;
            }
            else
            {
                return v;
            }
        }
    }

    /// <summary>
    ///  获取油门信息
    /// </summary>
    public static float currentMotionTimeScale
    {
        get
        {
            // With no instance, both static accessors fall back to the neutral 1.
            if (null != SingleBehaviour<CalcTimeScale>.main)
            {
                return SingleBehaviour<CalcTimeScale>.main.GetMotionTimeScale();
            }
            else
            {
                return 1;
            }
        }
    }
    public static float currentActionTimeScale
    {
        get
        {
            if (null != SingleBehaviour<CalcTimeScale>.main)
            {
                // Returns the value cached by the last Update, whereas currentMotionTimeScale
                // recomputes on every call.
                return SingleBehaviour<CalcTimeScale>.main.actionTimeScale;
            }
            else
            {
                return 1;
            }
        }
    }


    /// <summary>
    /// Plain field holder that the sharedData property uses to copy the clock state out and back
    /// in.
    /// </summary>
    public class SharedData
    {
        public float localClock;
        public float risingClock;
        public float risingScale;
        public float motionTimeScale;
        public float actionTimeScale;
    }
}
