/*
 * Plays legacy Animation clips by name using per-clip blend rules. Each clip name is resolved once
 * to an ActionRule element and cached in a Context that holds the clip's AnimationState. A play
 * request waits until the end of the frame. The Context then decides whether the clip is limited
 * to the rule's bones or drives the whole body, and cross-fades it in at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ActionController : MonoBehaviour
{
	/// <summary>
	/// Contexts are cached by clip name. Names with no matching rule are not cached, so they are
	/// looked up again on each call.
	/// </summary>
	private Dictionary<string, Context> m_contexts = new Dictionary<string, Context>();

	private class Context
	{
		private ActionRule.Element m_rule;
		private Animation m_anim;
		public Context(Animation anim, ActionRule.Element rule)
		{
			m_rule = rule;
			m_anim = anim;
			m_state = m_anim[m_rule.clip];
			m_state.layer = rule.layer;
			// The backing field starts false, so this setter call adds every rule bone, with its
			// children, as a mixing transform.
			isMixing = true;
		}

		public void Play()
		{
			// The bone mask is kept only while some target state has weight above 0.5. Otherwise
			// the masks are removed and the clip plays on the full body.
			isMixing = isTargetPlaying();
			m_anim.CrossFadeQueued(m_rule.clip, m_rule.fadeLength, QueueMode.PlayNow);
		}

		private bool isMixing
		{
			get {
				return m_isMixing;
			}
			set {
				// Transforms are added or removed only on a real change, so repeated plays don't
				// add the same bones twice.
				if (m_isMixing != value)
				{
					m_isMixing = value;

					Transform root = m_anim.transform;
					if (m_isMixing)
					{
						foreach(string boneName in m_rule.bones)
						{
							m_state.AddMixingTransform(root.Find(boneName), true);
						}
					}
					else
					{
						Debug.Log("直播");
						foreach(string boneName in m_rule.bones)
						{
							m_state.RemoveMixingTransform(root.Find(boneName));
						}
					}
				}
			}
		}

		private bool m_isMixing;
		private AnimationState m_state;

		private bool isTargetPlaying()
		{
			foreach(string boneName in m_rule.target)
			{
				// Each target entry is used as an animation state name.
				if (m_anim[boneName].weight > 0.5f)
				{
					return true;
				}
			}
			return false;
		}
	}

	public void Play(string clipName)
	{
		StartCoroutine(PlayAsync(clipName));
	}

	private IEnumerator PlayAsync(string name)
	{
		// The context is resolved now, but Play runs only after WaitForEndOfFrame, so the clip
		// starts at the end of the current frame.
		Context context = Get(name);
		// 上帧的动作准备好，等下一帧执行
		yield return new WaitForEndOfFrame();
		if (context != null)
		{
			context.Play();
		}
	}

	private Context Get(string name)
	{
		if (!m_contexts.ContainsKey(name))
		{
			ActionRule.Element rule = ActionRule.main.Find(name);
			if (rule == null)
			{
				return null;
			}
			m_contexts.Add(name, new Context(animation, rule));
		}
		return m_contexts[name];
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.A))
		{
			Play("TestAnimBlend2");
		}
	}
}
