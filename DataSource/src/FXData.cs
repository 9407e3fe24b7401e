/*
 * A serializable table that maps effect event ids to weighted lists of effect elements. CastFX
 * looks up the event, picks one element by weighted random choice and calls its Do. It stops
 * quietly when either step returns null.
 */
using System;
using UnityEngine;

[Serializable]
public class FXData
{
	[Serializable]
	private class FXEvent
	{
		public FXEventId eventId;
		public FXElement[] table;

		private PowerRandom m_weightRandomCtrl;
		public FXElement GetElement()
		{
			// An index at or past the table length gives null instead of an exception.
			int index = random.RandomIndex();
			if (index >= table.Length)
			{
				return null;
			}

			return table[index];
		}

		private PowerRandom random
		{
			get {
				if (m_weightRandomCtrl == null)
				{
					// Built once from the weights on first use, so later edits to the table or
					// weights are not picked up.
					m_weightRandomCtrl = PowerRandom.Create<FXElement>(table, delegate(FXElement e) { return e.weight; });
				}
				return m_weightRandomCtrl;
			}
		}
	}

	[Serializable]
	private class FXElement
	{
		// 限制为来自珍珠模型挂孔的特效
		private HumanBodyBones bone;
		public UnityEngine.Object target;
		public float weight = 1.0f;

		public void Do()
		{
		}
	}

	[SerializeField]
	private FXEvent[] fxTable;

	public void UnitTest()
	{
	}

	public void CastFX(FXEventId eventId)
	{
		FXEvent eventObj = FindEvent(eventId);
		if (eventObj == null)
		{
			return;
		}
		FXElement element = eventObj.GetElement();
		if (element == null)
		{
			return;
		}
		element.Do();
	}

	private FXEvent FindEvent(FXEventId eventId)
	{
		for (int j = 0; j < fxTable.Length; j++)
		{
		}
		return null;
	}
}
