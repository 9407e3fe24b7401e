/*
 * Plays clip once at this position with the set volume.
 */
using UnityEngine;

public class CmdPlaySound : CmdBase {
    public AudioClip clip;
	
	public float volume = 1f;

    protected override void OnDo()
    {
        var bgm = AudioMngr.main;
        // Without an audio manager, the clip always plays.
        if (null != bgm)
        {
            if (!AudioMngr.enableSound) return;
        }
        AudioSource.PlayClipAtPoint(clip, transform.position, volume);
    }
}
