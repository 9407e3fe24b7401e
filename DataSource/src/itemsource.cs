/*
 * Picks one of its objects at random, weighted by each element's power. The weight table is built
 * on first use and then kept, so later edits to the elements are not reflected.
 */
using UnityEngine;

public class ItemSource : MonoBehaviour {
	[System.Serializable]
	public class Element {
		public GameObject obj;
		public float power = 1.0f;
	}

	class PowerTable {
		float[] offsetTable;

		public PowerTable(float[] powers) {
			offsetTable = new float[powers.Length];

			//----生成offsetTable
			float sum = 0.0f;
			for (int i = 0; i < offsetTable.Length; ++i) {
				// Each entry holds the normalized total of the weights before it: powers 1 and 3
				// give 0 and 0.25.
				offsetTable[i] = sum;
				sum += powers[i];
			}

			//---- 归一化
			for (int i = 0; i < offsetTable.Length; ++i) {
				offsetTable[i] /= sum;
			}
		}

		public int Get(float power) {
			for(int i = 1; i < offsetTable.Length; ++i) {
				// With those offsets, 0.1 returns 0 and 0.5 falls through to the last index. If
				// every power is 0, the offsets are NaN, every comparison fails and the last index
				// is returned.
				if (power < offsetTable[i]) {
					return i - 1;
				}
			}

			return offsetTable.Length-1;
		}
	}

	public Element[] elements;
	private PowerTable m_powerTable;

	public GameObject GetSource() {
		if (null != elements && 0 < elements.Length) {
			if (elements.Length == 1) {
				return elements[0].obj;
			}

			//---- 计算概率
			int index = powerTable.Get(Random.Range(0.0f, 1.0f));
			return elements[index].obj;
		}

		return null;
	}

	PowerTable powerTable {
		get {
			if (null == m_powerTable) {
				float[] powers = new float[elements.Length];
				for (int i = 0; i < elements.Length; i++) {
					powers[i] = elements[i].power;
				}
				m_powerTable = new PowerTable(powers);
			}
			return m_powerTable;
		}
	}

}
