/*
 * FixedUpdate marks the body floating and counts floatingTime; OnCollisionStay, which runs after
 * it, clears both, so floating holds only after a contact-free step. Floating velocity is gravity
 * × floatingTime, and a jump adds upSpeed against gravity each step until the next collision
 * begins.
 */
using UnityEngine;

public class TestNewMotion5 : MonoBehaviour
{
	public float floatingTime = 0;
	public bool isJump = false;

	public float speed = 10;
	public bool isFloating = true;

	public float upSpeed = 30;
	void Update()
	{
		if (!isFloating && Input.GetKeyDown(KeyCode.UpArrow)) {
			isJump = true;
		}

		if (Input.GetKeyDown(KeyCode.R)) {
			transform.position = new Vector3(0, 1, 0);
			isFloating = false;
		}
	}

	void FixedUpdate()
	{
		if (isFloating) {
			rigidbody.velocity = Physics.gravity * floatingTime;
		}

		if (isJump) {
			rigidbody.velocity += -Physics.gravity.normalized * upSpeed;
		}

		transform.position += new Vector3(0, 0, -1) * speed * Time.fixedDeltaTime;

		isFloating = true;

		floatingTime += Time.fixedDeltaTime;
	}

	void OnCollisionStay()
	{
		isFloating = false;
		floatingTime = 0;
	}

	void OnCollisionEnter()
	{
		isJump = false;
	}
}
