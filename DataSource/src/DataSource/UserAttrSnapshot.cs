/*
 * Builds a one-off table of attribute values from a user's gear. The constructor seeds defaults,
 * feeds every effect from scene items, the current role and that role's treasure into AddOp, then
 * calls Compute once. Flat additions go straight into the result table. Percentage ones are summed
 * per type in a separate table, which Compute applies and then discards. After construction the
 * table is only read, through Get and Foreach.
 */
using UnityEngine;
using System.Collections.Generic;
using DataSource.Items;
using System;
namespace DataSource {
	public class UserAttrSnapshot {
		public UserAttrSnapshot(User user) {
			InitDefaultValue();
			ItemMngr itemMngr = user.itemMngr;
			List<Item> sceneItems = itemMngr.Filter(item => item.itemType == ItemType.SceneItem);
			foreach (Item item in sceneItems) {
				if (item.sceneItemData == null) {
					Debug.LogError(item.pid + "无法访问sceneItemData!!!!");
					continue;
				}
				EffectPair effect = item.sceneItemData.effect;
				if (effect != null) {
					AddOp(effect.op, effect.value);
				} else {
					Debug.Log("没有");
				}
			}

			Role currentRole = user.currentRole;
			if (currentRole != null) {
				foreach (EffectPair effect in currentRole.data.effect) {
					if (effect.valid) {
						AddOp(effect.op, effect.value);
					}
				}
			}

			// Roles are matched against User.main rather than the user passed in. Special treasure
			// effects apply only when their target ID equals this role's ID.
			foreach (var role in user.roles) {
				if (role.id.CompareTo(User.main.currentRoleId) != 0) {
					continue;
				}

				TreasureData treasure = role.treasure;
				if (treasure == null) {
					continue;
				}

				TreasureData treasureData = role.treasure;
				foreach (EffectPair effect in treasureData.effect) {
					if (effect.valid) {
						AddOp(effect.op, effect.value);
					}
				}

				if (treasureData.specialEffectValidTarget == role.id) {
					foreach (EffectPair effect in treasureData.specialEffect) {
						if (effect.valid) {
							AddOp(effect.op, effect.value);
						}
					}
				}
			}
			Compute();
		}

		private void InitDefaultValue() {
			// This default is seeded before any effect, so percentage bonuses on this type scale a
			// base of 1.0: a 0.5 bonus makes it 1.5.
			m_result.Add(EffectType.MONEY_SUBMIT_COUNT_BY_PERCENT, 1.0f);
		}

		public float Get(EffectType type) {
			return m_result.Get(type);
		}

		public void Foreach(Action<EffectType, float> func) {
			m_result.Foreach(func);
		}

		private void Compute() {
			if (m_percentTable != null) {
				m_percentTable.Foreach((type, value) => {
					// Percent values are fractions added on top of the flat total: a flat 10 with
					// percentages 0.1 and 0.2, summed to 0.3, becomes 10 + 10 × 0.3 = 13. Because
					// the table is then set to null, AddOp must not run after Compute.
					m_result.Add(type, m_result.Get(type) * value);
				});
				m_percentTable = null;
			}

			// Every effect type from ABSORB_GOLD to EJECTER gets the all-item duration
			// added, so that range must stay contiguous in the enum.
			float time = m_result.Get(EffectType.ALL_ITEM_DURETIME);
			for (EffectType type = EffectType.ABSORB_GOLD; type <= EffectType.EJECTER; ++type) {
				m_result.Add(type, time);
			}
		}

		private void AddOp(EffectTypeOp op, float value) {
			EffectTypeOpParser parser = new EffectTypeOpParser(op);
			// Operations other than Add and AddPercent are ignored.
			switch (parser.op) {
				case EffectTypeOpParser.Operate.Add:
				m_result.Add(parser.type, value);
				break;
				case EffectTypeOpParser.Operate.AddPercent:
				m_percentTable.Add(parser.type, value);
				break;
			}
		}

		public class AttributeTable<T> {
			Dictionary<T, float> m_attributes = new Dictionary<T, float>();

			public AttributeTable() {
			}

			/// <summary>
			/// Missing keys read as 0, so Add on a new key starts from 0.
			/// </summary>
			public float Get(T type) {
				if (m_attributes.ContainsKey(type)) {
					return m_attributes[type];
				} else {
					return 0.0f;
				}
			}

			public void Add(T type, float value) {
				if (m_attributes.ContainsKey(type)) {
					m_attributes[type] += value;
				} else {
					m_attributes.Add(type, value);
				}
			}

			public void Set(T type, float value) {
				if (m_attributes.ContainsKey(type)) {
					m_attributes[type] = value;
				} else {
					m_attributes.Add(type, value);
				}
			}

			public void Foreach(Action<T, float> func) {
				foreach (KeyValuePair<T, float> pair in m_attributes) {
					func(pair.Key, pair.Value);
				}
			}
		}
		AttributeTable<EffectType> m_percentTable = new AttributeTable<EffectType>();
		AttributeTable<EffectType> m_result = new AttributeTable<EffectType>();
	}
}
