/*
 * Keeps this object on the surface of the scene's MyBall sphere, and J launches it outward. Speed
 * along the radius falls with the square of the time spent off the surface. Reaching the surface
 * snaps it back and clears the jump.
 */
using UnityEngine;


public class SonOfBall : MonoBehaviour
{
	public float floatTime;
	public float m_jumpSpeed;
	public float radius = 1;

	MyBall m_myBall;
	float m_floatStartTime = -1;

	void Update ()
	{
		if( Input.GetKeyDown( KeyCode.J ) )
		{
			m_jumpSpeed = 15;
		}

		Vector3 centerPoint = ball.transform.position;

		Vector3 newDir = transform.position - centerPoint;

		// m_floatStartTime is -1 while on the surface, so floatTime only advances once a float has
		// begun.
		if( 0 < m_floatStartTime )
		{
			floatTime = Time.time - m_floatStartTime;
		}

		// floatTime and the launch speed are reset on landing, so a later jump starts fresh.
		float Speed = m_jumpSpeed - 9.8f * floatTime * floatTime;

		// With jump speed 15, the outward speed drops to 0 after about 1.24 s (9.8 t squared = 15)
		// and then turns inward.
		Vector3 step = newDir.normalized * Speed * Time.deltaTime;

		if( Move( step ) )
		{
			m_floatStartTime = -1;
			floatTime = 0;
			m_jumpSpeed = 0;
		}
		else if( 0 > m_floatStartTime )
		{
			m_floatStartTime = Time.time;
		}
	}

	bool isFloat { get{ return distance > ball.radius + radius; } }
	float distance { get{ return ( ball.transform.position - transform.position ).magnitude; } }

	bool Move( Vector3 step )
	{
		transform.position += step;

		Vector3 centerPoint = ball.transform.position;
		Vector3 newDir = transform.position - centerPoint;

		// Being inside the combined radius counts as landing, and the position is pushed out to
		// exactly ball.radius + radius.
		if( ball.radius + radius > newDir.magnitude )
		{
			newDir = newDir.normalized * ( ball.radius + radius );
			transform.position = centerPoint + newDir;
			return true;
		}

		return false;
	}

	void OnDrawGizmos()
	{
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.DrawWireSphere( new Vector3(0,0,0), radius );
	}


	MyBall ball
	{
		get
		{
			// Unity's null check is also true for a destroyed ball, so a new search follows.
			if( null == m_myBall )
			{
				m_myBall = FindObjectOfType( typeof( MyBall ) ) as MyBall;
			}

			return m_myBall;
		}
	}
}
