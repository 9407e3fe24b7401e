/*
 * Positions a road piece so it continues from a base node. Its RoadEntity is the instance its
 * PrefabLink loads, fetched lazily. Join resets that entity via MountUtility and copies the base
 * port's rotation. It then moves this node by the gap from its entity to the base port, measured
 * after rotating, plus offset along the port's forward. show proxies PrefabLink.loaded and reads
 * false without one.
 */
using UnityEngine;
	
	/// <summary>
	/// 道路节点.
	/// </summary>
	/// <remarks>
	/// 用于创建各种常见的道路节点.
	/// </remarks>
	[RequireComponent(typeof(PrefabLink))]
	public class RoadNode : MonoBehaviour
	{
		/// <summary>
		/// Extra distance Join leaves along the base port's forward axis; for example, 2 places the
		/// piece 2 units past the port.
		/// </summary>
		[HideInInspector]
		public float offset = 0;
		
		/// <summary>
		/// 加入指定的基节点.
		/// </summary>
		/// <param name="baseNode">Base node.</param>
	public void Join( RoadNode baseNode )
	{
		//首先初始化位置到0.
		MountUtility.Reset( entity.transform );
		//设定道路的的转轴对准基础节点的前方.
		transform.rotation = baseNode.entity.port.rotation;
		//计算位置偏差.
		Vector3 posDelta = baseNode.entity.port.position - entity.transform.position;
		//修正位置到基础位置.
		transform.position += posDelta + baseNode.entity.port.forward * offset;
	}
		void OnDrawGizmos()
		{
			RoadEntity.DrawMark( transform.localToWorldMatrix, 0.25f, Color.green );
		}

		/// <summary>
		/// 显示.
		/// </summary>
		public bool show
		{
			get
			{
				if( null == prefabLink )
				{
					return false;
				}
				return prefabLink.loaded;
			}
			set
			{
				if( null == prefabLink )
				{
					return;
				}
				prefabLink.loaded = value;
			}
		}

		public RoadRoot root
		{
			get
			{
				if( null == m_root )
				{
					m_root = AddonTransformGetComponentUpward.GetComponentUpward<RoadRoot>( transform );
				}
				return m_root;
			}
		}
		private PrefabLink m_prefabLink;
		public PrefabLink prefabLink
		{
			get
			{
				if( null == m_prefabLink )
				{
					m_prefabLink = GetComponent<PrefabLink>();
				}
				return m_prefabLink;
			}
		}
		private RoadEntity m_entity;
		private RoadEntity entity
		{
			get
			{
				if( null == m_entity )
				{
					// Reading entity forces loading; with no instance it stays null and is retried
					// on the next read.
					prefabLink.loaded = true;
					GameObject a = prefabLink.instance;
					if( null != a )
					{
						m_entity = a.GetComponent<RoadEntity>();
					}
				}
				return m_entity;
			}
		}
		private RoadRoot m_root;
	}
