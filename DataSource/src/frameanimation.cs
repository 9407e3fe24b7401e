using UnityEngine;

/// <summary>
/// Loops frame_name, changing the sprite once every 21 Update calls, so the speed depends on frame
/// rate.
/// </summary>
public class frameanimation : MonoBehaviour {
    public string[] frame_name;
    public UISprite animation_sprite;
    int m_nTime = 0;
    int m_nFrame = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (m_nTime++ >= 20)
        {
            m_nTime = 0;

            animation_sprite.spriteName = frame_name[m_nFrame];
            // Wraps to 0 after the last frame.
            if (m_nFrame++ >= frame_name.Length - 1)
            {
                m_nFrame = 0;
            }
        }
	}
}
