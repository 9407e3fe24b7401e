/*
 * Holds motion-blur command settings: duration, blur amount, extra-blur switch and shader.
 */
using UnityEngine;

public partial class CmdEffectMotionBlur : CmdBase {
	public float time = 0.5f;
	
	public float blurAmount = 0.8f;

    public bool extraBlur;

    public Shader shader;
}
