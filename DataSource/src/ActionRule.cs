/*
 * Holds the table of per-clip blend rules, loaded once from the Resources prefab Data/ActionRule
 * and searched by clip name.
 */
using System;
using UnityEngine;

// 动作规则
public class ActionRule : MonoBehaviour
{
	[Serializable]
	public class Element
	{
		public string clip = "<None>";
		public float fadeLength = 0.3f;
		public int layer;
		public string[] bones;
		public string[] target;
	}

	public Element[] elements;

	private static ActionRule m_main = null;
	public static ActionRule main
	{
		get {
			if (null == m_main)
			{
				m_main = (Resources.Load("Data/ActionRule") as GameObject).GetComponent<ActionRule>();
			}
			return m_main;
		}
	}

	public Element Find(string name)
	{
		// Searches the shared main instance rather than this instance, and returns the first
		// element whose clip matches, or null.
		foreach(Element element in main.elements)
		{
			if (element.clip == name)
			{
				return element;
			}
		}
		return null;
	}
}
