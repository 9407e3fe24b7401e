/*
 * Marks a road prefab's root and holds port, the transform that RoadNode aligns the next piece to.
 * Under the given matrix, DrawMark draws lines along +X in red, +Y in green, +Z in blue and -Z in
 * gray, plus a wire sphere of the given radius.
 */
using UnityEngine;
	
	/// <summary>
	/// 道路实体.
	/// </summary>
	/// <remarks>
	/// 必须放置在道路预制的根对象上。
	/// </remarks>
	public class RoadEntity : MonoBehaviourEx
	{
		/// <summary>
		/// 接点信息。
		/// </summary>
		public Transform port;


		public static void DrawMark( Matrix4x4 target, float radius, Color orgionColor )
		{
			Gizmos.matrix = target;
			Gizmos.color = Color.red;
			Gizmos.DrawLine( Vector3.zero, new Vector3( radius, 0, 0 ) );
			Gizmos.color = Color.green;
			Gizmos.DrawLine( Vector3.zero, new Vector3( 0, radius, 0 ) );
			Gizmos.color = Color.blue;
			Gizmos.DrawLine( Vector3.zero, new Vector3( 0, 0, radius ) );
			Gizmos.color = Color.gray;
			Gizmos.DrawLine( Vector3.zero, new Vector3( 0, 0, -radius ) );
			Gizmos.color = orgionColor;
			Gizmos.DrawWireSphere( Vector3.zero, radius );
		}
	}
