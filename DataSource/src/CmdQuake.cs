/*
 * Starts a camera-quake effect with three axis waves on the main camera or a custom transform,
 * then sets its frame rate.
 */
using UnityEngine;

public class CmdQuake : CmdBase {
    public QuakeWave waveX;
    public QuakeWave waveY;
    public QuakeWave waveZ;

    public float time = 1f;
    public QuakeTargetType targetType;
    public Transform customTarget;

    public Vector3 scale;

    public int FPS = 60;

    protected override void OnDo()
    {
        Transform target;
        switch (targetType)
        {
            case QuakeTargetType.Custom: target = customTarget; break;
            // Any targetType other than Custom shakes the main camera.
            default:
            case QuakeTargetType.MainCamera: target = Camera.main.transform; break;
        }
        var quake = CameraQuake.Create(target, waveX, waveY, waveZ, time, scale);
        quake.FPS = FPS;
    }
}
