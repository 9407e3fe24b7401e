/*
 * Drives a camera Animator from a CameraMode. Each real change writes the mode's integer value to
 * the "mode" parameter. A stack lets callers push a temporary mode and pop back. Update keeps the
 * mode in step with Game.gameState unless debugDisableAuto is set.
 */
using UnityEngine;

using System;

using System.Collections.Generic;

public class CameraCtrl : MonoBehaviour
{
	static CameraCtrl m_main = null;
    public static CameraCtrl main
    {
        get
        {
			// Finds the scene instance on first use and caches it; the search repeats while the
			// cache is null.
			if( null == m_main )
			{
				m_main = FindObjectOfType<CameraCtrl>();
			}
            return m_main;
        }
    }

    public CameraMode m_mode;
	public Animator anim;

	CameraMode m_current;
    private List<CameraMode> modeStack = new List<CameraMode>();
	public bool debugDisableAuto = false;
	public CameraMode m_debugCurrent = CameraMode.None;
	public float slipOffset = 0;
	public float slipOffsetTweenSpeed = 1;

	public void PushMode( CameraMode inMode )
	{
		// Saves the current mode, not inMode, so PopMode returns to whatever was active before the
		// push.
		modeStack.Add( mode );
		SetMode( inMode );
	}
	 
	public void PopMode()
	{
		if( 0 < modeStack.Count )
		{
			SetMode( modeStack[ modeStack.Count - 1 ] );
			modeStack.RemoveAt( modeStack.Count - 1 );
		}
		else
		{
			// With nothing pushed, pop falls back to Run.
			SetMode( CameraMode.Run );
		}
	}

	public void SetMode( CameraMode inMode )
	{
		SetMode( inMode, false );
	}

	public void SetMode( CameraMode inMode, bool clearStack )
	{
		if( clearStack )
		{
			modeStack.Clear();
		}

		mode = inMode;
	}

	CameraMode mode
	{
		get{ return m_mode; }
		set
		{
			// Only a real change touches the Animator, so assigning the same mode every frame does
			// nothing.
			if( m_mode != value )
			{
				m_mode = value;
				anim.SetInteger( "mode", Convert.ToInt32( m_mode ) );
			}
		}
	}
	
	void Update()
	{
		if( m_debugCurrent != CameraMode.None )
		{
			mode = m_debugCurrent;
			m_debugCurrent = CameraMode.None;
		}

		anim.SetFloat( "slipOffset", mode == CameraMode.Slip ? slipOffset : 0 );

		if( debugDisableAuto )
		{
			return;
		}

		// Menu forces the Menu camera; during Run only a Menu camera is replaced, so other modes
		// set during play are left as they are.
		if( GameState.Menu == Game.gameState )
		{
			if( CameraMode.Menu != mode )
			{
				mode = CameraMode.Menu;
			}
		}
		else if( GameState.Run == Game.gameState )
		{
			// 游戏during下, 默认为Run
			if( CameraMode.Menu == mode )
			{
				mode = CameraMode.Run;
			}
		}
	}
}
