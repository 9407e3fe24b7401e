using UnityEngine;
	
	/// <summary>
	/// 道路编辑器配置.
	/// </summary>
	public class RoadEditorConfig : MonoBehaviour
	{
		/// <summary>
		/// 道路模块表.
		/// </summary>
		public RoadEntity[] roadEntityTable;
		/// <summary>
		/// The first entry is the default; an empty table throws.
		/// </summary>
		public RoadEntity defaultRoadEntity{ get{ return roadEntityTable[0];} }
	}
