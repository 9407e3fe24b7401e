/*
 * Receives animation-event callbacks and routes them. Named events send Do to the first matching
 * target, FX names go to FXData, and sound names go to the role sound controller after quick
 * repeats are filtered out.
 */
using System;
using UnityEngine;

public class AnimatorEventDelegate : MonoBehaviour
{
	[Serializable]
	public class EventNode
	{
		public string eventName;
		public GameObject target;
	}

	public EventNode[] events;
	
	public void OnEvent(string eventName)
	{
		foreach(EventNode node in events)
		{
			if (node.eventName == eventName)
			{
				node.target.SendMessage("Do");
				break;
			}
		}
	}

	// 由表现控制组统一分拣处理
	public FXData m_fxData = new FXData();
	public void FX(string fxEventName)
	{
		try
		{
			// Enum.Parse throws on an unknown name, which lands in the catch and is logged with
			// this object's hierarchy path.
			FXEventId eventId = (FXEventId)(int)Enum.Parse(typeof(FXEventId), fxEventName);
			m_fxData.CastFX(eventId);
		}
		catch(Exception)
		{
			Debug.Log("无法解析的事件:" + transform.GetHierarchyPath() + "-FX()-" + fxEventName);
		}
	}

	public bool debugFX = false;
	private void Update()
	{
		if (debugFX)
		{
			// Inspector toggle that runs the test once and resets itself.
			debugFX = !debugFX;
			m_fxData.UnitTest();
		}
	}

	private string m_lastSoundType;
	private float m_lastEventTime;

	private void OnPlaySound(string soundType)
	{
		if (CheckErrorEvent(soundType))
		{
			return;
		}

		try {
			RoleSoundType type = (RoleSoundType)(int)Enum.Parse(typeof(RoleSoundType), soundType);
			if (null != Player.main && null != Player.main.roleSoundCtrl)
			{
				roleSoundCtrl.Play(type);
			}
		} catch(Exception e) {
			Debug.LogError(e.Message);
		}
	}

	private RoleSoundController m_roleSoundCtrl;
	private RoleSoundController roleSoundCtrl
	{
		get {
			if (null == m_roleSoundCtrl)
			{
				m_roleSoundCtrl = GetComponent<RoleSoundController>();
			}
			return m_roleSoundCtrl;
		}
	}

	// 过滤连续没有意义的声音
	// 这种情况一般发生在走路等连续事件上
	// 改为逻辑控制，只允许播放不相同的声音
	private bool CheckErrorEvent(string soundType)
	{
		// A repeat of the last sound within 0.2 s is dropped without updating the time. For
		// example, Step plays at 1.0, is dropped at 1.1, and plays again at 1.25.
		if (soundType == m_lastSoundType)
		{
			if (Time.time - m_lastEventTime <= 0.2f)
			{
				return true;
			}
		}
		else
		{
			m_lastSoundType = soundType;
		}

		m_lastEventTime = Time.time;

		return false;
	}
}
