/*
 * Road segments, active in edit mode too, linked into a chain through prev and next. Each segment
 * runs along its local +z from its origin for length units. AtNextStart aims and sizes a segment
 * to reach the next one, and gizmos draw it as a box, green when linked onward and yellow at the
 * end of the chain.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Road : MonoBehaviour
{
	/// <summary>
	/// Shared by every Road; sets the size of the start and end marker cubes.
	/// </summary>
	public static Vector3 pointSize = new Vector3( 1,1,1 );

	// length of road
	[HideInInspector] public float m_length;

	// Point Type;
	public enum PointType
	{
		Front,
		FrontLeft,
		FrontRight,
		Right,
		Left,
		Center,
		Back,
		BackLeft,
		BackRight,
	}

	// link
	public Road prev;
	public Road next;

	// link rule
	[HideInInspector] public PointType m_endPointType;

	/// <summary>
	/// Unlinks a neighbour only while it still points back here, so a neighbour already relinked
	/// elsewhere keeps its link.
	/// </summary>
	void OnDestroy()
	{
		if(  null != next && next.prev == this )
		{
			next.prev = null;
		}

		if( null != prev && prev.next == this )
		{
			prev.next = null;
		}
	}

	public void AlignAll()
	{
	}

	public void Align()
	{
		Debug.Log( "align" );
		AlignEndPos();
	}

	/// <summary>
	/// 尝试链接prev接合点
	/// </summary>
	void AlignEndPos()
	{
		if( null != prev )
		{
		}
	}

	public void CutLinkNext()
	{
		if( null != next )
		{
			next.prev = null;
			next = null;
		}
	}

	public void AtNextStart()
	{
		if( null == next )
			return;

		// With next 20 units ahead along world z, the segment turns to face +z and length becomes
		// 20.
		Vector3 vector = next.transform.position - transform.position;
		transform.rotation = Quaternion.LookRotation( vector, new Vector3( 0, 1, 0 ) );
		length = vector.magnitude;
	}

	// 得到可用的名字
	static public string GetNewGameObjectName( string baseName )
	{
		// Trailing digits are stripped, then the numbers 0 to 999 are tried, so "Road12" becomes
		// "Road0", or "Road1" if Road0 exists. GameObject.Find sees only active objects.
		char[] charToTrim = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
		baseName = baseName.TrimEnd( charToTrim );

		for( int i = 0; i < 1000; i++ )
		{
			string tryName =  baseName + i.ToString();

			if( null == GameObject.Find( tryName ) )
				return tryName;
		}

		return string.Empty;
	}

	// 计算点的位置
	public Vector3 GetPoint( PointType type )
	{
		float y = 0f;

		// Only Front (0,0,length) and Back (the origin) have positions; every other type gives the
		// zero vector.
		switch( type )
		{
			case PointType.Front:
				return new Vector3( 0, y, length );

			case PointType.Back:
				return new Vector3( 0, y, 0 );
		}
		return new Vector3();
	}

	public Vector3 GetPointInWorld( PointType type )
	{
		Vector3 localPoint = GetPoint( type );

		return transform.localToWorldMatrix.MultiplyPoint( localPoint );
	}

	#region 读写属性
	public PointType endPointType
	{
		// Returns Front whatever is stored, so endPoint is always (0,0,length).
		get{ return PointType.Front; }
		set
		{
			if( value != m_endPointType )
			{
				m_endPointType = value;

				// align next start
				if( next != null )
				{
					next.AlignAll();
				}
			}
		}
	}

	public Vector3 endPoint
	{
		get{ return GetPoint( endPointType ); }
	}

	public Vector3 startPoint { get { return new Vector3( 0, 0, 0 ); } }

	public float length
	{
		get{ return m_length; }
		set{ m_length = value; }
	}

	public float pitchAngle
	{
		// localEulerAngles reads back in the range 0 to 360, so a value set as -10 reads as 350.
		get{ return transform.localEulerAngles.x; }
		set{ Vector3 tmp = transform.localEulerAngles;  tmp.x = value;  transform.localEulerAngles = tmp; }
	}

	public float dir
	{
		get{ return transform.localEulerAngles.y; }
		set{ Vector3 tmp = transform.localEulerAngles; tmp.y = value; transform.localEulerAngles = tmp;}
	}

	#endregion 


	#region Apis
	protected void DrawGizmosCommon()
	{
		Gizmos.matrix = transform.localToWorldMatrix;

		Gizmos.color = (null == next)?(new Color(1,1,0,0.30f)):(new Color(0,1,0,0.30f));
		Gizmos.DrawWireCube( new Vector3(0,0,0), new Vector3( 5,5,5 ) );
		// center is (0,-0.5,length/2), so the box, 10 wide and 1 high, spans z from 0 to length
		// with its top face at y = 0.
		Gizmos.DrawCube( center, new Vector3( 10, 1, length ) );
	}

	protected virtual void OnDrawGizmosSelected()
	{
		Gizmos.matrix = transform.localToWorldMatrix;
		// With pointSize 1, hh is (0,-0.5,0), so each marker cube sits with its top face at its
		// point.
		Vector3 hh = -pointSize / 2;
		hh.x = 0;
		hh.z = 0;

		// start point
		Gizmos.color = new Color(1,0,0,1);
		Gizmos.DrawWireCube( startPoint + hh, pointSize );

		Gizmos.color = new Color(1,1,0,1);
		Gizmos.DrawWireCube( endPoint + hh, pointSize );
	}

	/// <summary>
	/// called not selcted 
	/// </summary>
	virtual protected void OnDrawGizmos()
	{
		// The local matrix set in DrawGizmosCommon also places the cyan line in the segment's own
		// space.
		DrawGizmosCommon();

		Gizmos.color = new Color( 0,1,1,1 );
		Gizmos.DrawLine( startPoint, endPoint );
	}

	protected Vector3 center { get { return new Vector3( 0, -size.y / 2, length / 2 ); } }
	protected Vector3 size { get { return new Vector3( 10, 1, length ); } }
	protected BoxCollider boxCollider { get { return GetComponent<BoxCollider>(); } }
	#endregion // Apis
}
