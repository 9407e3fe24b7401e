/*
 * While the game state is Run, sets the rigidbody velocity that would carry it to the cat's
 * position in one physics step; e.g. a 0.1 gap at a 0.02 step gives speed 5.
 */
using UnityEngine;

public class TestNewMotion3 : MonoBehaviour
{
	public Cat cat;

	public bool useG;

	private Vector3 m_lastPosition;

	public float skinWidth = 0.01f;

	public float speed = 4.0f;

	public float interval = 0.5f;

	void Start()
	{
		m_lastPosition = transform.position;
	}

	void OnCollisionStay()
	{
		useG = false;
	}

	Vector3 GetCatHeightPoint(float height)
	{
		return cat.position + cat.upward * height;
	}
	void FixedUpdate()
	{
		if (Game.gameState != GameState.Run) {
			return;
		}

		float speed = (transform.position - m_lastPosition).magnitude;
		Vector3 v = (cat.position - transform.position) / Time.fixedDeltaTime;

		m_lastPosition = cat.position;

		rigidbody.velocity = v;
	}
}
