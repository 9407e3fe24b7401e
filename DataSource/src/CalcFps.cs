/*
 * Frame counter that the caller must Start once and then Update every frame; FPS is refreshed once
 * per scaled second from the frames counted, times timeScale.
 */
using UnityEngine;

public class CalcFps
{
	// per seconds
	private float m_lastTime;

	// 为了特性, 需要固定更新(Update)为计数多少
	private int m_fps;

	// 只是为了配合 UnityEngine.Time
	private int m_count;

	public void Start()
	{
		m_lastTime = Time.time;
	}
	
	public void Update()
	{
		++m_count;

		while( (Time.time - m_lastTime) >= 1 )
		{
			++m_lastTime;
			// Time.time runs at timeScale, so at 0.5 one scaled second spans two real seconds: 120
			// frames times 0.5 gives 60. If several seconds passed at once, the later loop passes
			// set 0.
			m_fps = (int)( m_count * Time.timeScale );
			m_count = 0;
		}
	}

	public int FPS{ get{ return m_fps; } }
}
