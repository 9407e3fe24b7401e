/*
 * Weighted random index picker. The constructor turns the weights into running totals. RandomIndex
 * then draws a number in [0, total] and returns the first slot whose running total reaches it, so
 * each index is chosen in proportion to its weight. RandomNextIndex works the same way but never
 * returns the previous result twice in a row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PowerRandom
{
	int m_randomResult;
	float m_sum = 0;
	float[] m_powers;

	/// <summary>
	/// The caller's array is kept, not copied, and is rewritten in place with running totals.
	/// </summary>
	public PowerRandom(float[] powers)
	{
		m_powers = powers;
		CalcOrderTable();
	}

	/// <summary>
	/// 创建式乱表
	/// </summary>
	public static PowerRandom Create<T>(IEnumerable<T> source, System.Func<T, float> funcGetPower)
	{
		List<float> powers = new List<float>();
		
		foreach (T s in source)
		{
			powers.Add(funcGetPower(s));
		}
		return new PowerRandom(powers.ToArray());
	}

	/// <summary>
	/// 随机返回一个索引
	/// </summary>
	public int RandomIndex()
	{
		// Example: weights {1, 3} become {1, 4} with sum 4. A draw of 0.7 returns 0, and a draw of
		// 2.5 returns 1, so index 1 comes up about three times in four.
		float random = UnityEngine.Random.Range(0f,m_sum);
		for (int i = 0; i < m_powers.Length; ++i)
		{
			if (random <= m_powers[i])
			{
				m_randomResult = i;
				return m_randomResult;
			}
		}
		// This is reached only when no running total covers the draw. With an empty array it gives
		// -1.
		m_randomResult = m_powers.Length - 1;
		return m_randomResult;
	}

	/// <summary>
	/// 返回下一个索引
	/// </summary>
	public int RandomNextIndex()
	{
		// Example: with 3 entries and a previous result of 2, drawing 2 again gives (2+1)%3 = 0.
		int last = m_randomResult;
		int idx = RandomIndex();
		if (idx == last)
		{
			return m_randomResult = ((idx + 1) % m_powers.Length);
		}
		return idx;
	}

	/// <summary>
	/// 为m_power生成已排序的
	/// </summary>
	void CalcOrderTable()
	{
		for(int i = 0; i < m_powers.Length; ++i)
		{
			m_sum += m_powers[i];
			m_powers[i] = m_sum;
		}
	}
}
