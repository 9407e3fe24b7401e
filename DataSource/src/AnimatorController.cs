/*
 * Drives an Animator through triggers named after AnimStateID and AnimActionID members, so the
 * controller's trigger parameters must use the same names. The state setter only queues a change,
 * and the next Update fires it once. An override state blocks every other trigger while it is set.
 * Each Update also copies the game action time scale into the Animator speed and blends layer 1 in
 * or out according to m_isLife.
 */
using System;
using UnityEngine;

public class AnimatorController : MonoBehaviour
{
	public bool locked = false;

	[SerializeField]
	private AnimActionID action;

	public AnimStateID m_overrideState = AnimStateID.None;
	public AnimStateID overrideState
	{
		get {
			return m_overrideState;
		}
		set {
			if (m_overrideState != value)
			{
				m_overrideState = value;
				// Setting None only clears the block and fires no trigger.
				if (m_overrideState != AnimStateID.None)
				{
					Trigger(value);
				}
			}
		}
	}

	public void Jump()
	{
		AnimStateID[] set = { AnimStateID.Jump1, AnimStateID.Jump2 };
		// Random.Range with ints excludes the upper bound, so this picks index 0 or 1.
		state = set[UnityEngine.Random.Range(0, set.Length)];
	}

	public bool IsDeadState
	{
		get {
			switch(state)
			{
			case AnimStateID.Die1:
			case AnimStateID.Die2:
			case AnimStateID.Die3:
			case AnimStateID.Die4:
			case AnimStateID.Die5:
				return true;
			default:
				return false;
			}
		}
	}

	[SerializeField]
	// 用于装备道具，当角色死亡时强制改变
	[HideInInspector]
	private AnimStateID m_state = AnimStateID.Stand;

	[SerializeField]
	public bool m_isLife = true;

	public float actionSpeedScale = 1.0f;
	public bool useGameTimeScale = true;

	// 世界坐标系下的速度
	private Vector3 m_localVelocity = Vector3.zero;

	public AnimStateID state
	{
		get {
			return m_state;
		}
		set {
			// The change is ignored while locked. A change only sets a flag and Update sends the
			// trigger, so several changes in one frame fire just the last state.
			if (m_state != value && !locked)
			{
				m_state = value;
				changed = true;
			}
		}
	}

	public Vector3 localVelocity
	{
		get {
			return m_localVelocity;
		}
		set {
			if (m_localVelocity != value)
			{
				m_localVelocity = value;
				anim.SetFloat("SpeedY", m_localVelocity.y);
			}
		}
	}

	private bool changed = false;

	/// <summary>
	/// While an override state is set, every other id is dropped, including state changes sent from
	/// Update.
	/// </summary>
	public void Trigger(AnimStateID id)
	{
		// 不可变的情况
		if (overrideState != AnimStateID.None
			&& id != overrideState)
		{
			return;
		}
		anim.SetTrigger(id.ToString());
	}

	public void PlayAction(AnimActionID act)
	{
		anim.SetTrigger(act.ToString());
	}

	private Animator m_anim;
	public Animator anim
	{
		get {
			if (null == m_anim)
			{
				m_anim = GetComponent<Animator>();
				if (null == m_anim)
				{
					// Falls back to the first Animator found under this transform.
					m_anim = ExtendTransformClear.QueryComponentsInChild<Animator>(transform)[0];
				}
			}
			return m_anim;
		}
	}

	private void Update()
	{
		if (useGameTimeScale)
		{
			actionSpeedScale = CalcTimeScale.currentActionTimeScale;
			if (null != anim)
			{
				anim.speed = actionSpeedScale;
			}
		}

		if (changed)
		{
			changed = false;
			Trigger(m_state);
		}

		LifeLogic();

		// action works as a one-shot from the Inspector: it is triggered once and then reset to
		// None.
		if (action != AnimActionID.None)
		{
			PlayAction(action);
			action = AnimActionID.None;
		}
	}

	private const int OverrideLayerIndex = 1;
	private float m_overrideLayerWeight = 0.0f;
	private void LifeLogic()
	{
		// 如果有第二层
		if (OverrideLayerIndex < anim.layerCount)
		{
			// 两个方向，一个就是该加，一个就是该减
			float targetWeight = (m_isLife ? 0.0f : 1.0f);
			// Each frame the weight moves 5*deltaTime of the remaining gap. Going from 0 toward 1
			// at deltaTime 0.02, it reads 0.1, then 0.19, easing in.
			float changeValue = targetWeight - m_overrideLayerWeight;
			changeValue *= 5 * Time.deltaTime;
			m_overrideLayerWeight += changeValue;
			anim.SetLayerWeight(OverrideLayerIndex, m_overrideLayerWeight);
		}
	}
}
