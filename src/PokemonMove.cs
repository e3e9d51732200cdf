using UnityEngine;

public class PokemonMove : MonoBehaviour
{

	float test_pos;
	Vector3 old_pos;
	CharacterMotor motor;
	bool jump;
	/// <summary>
	/// Heading code: 0 → +Z, 1 → −Z, 2 → +X, 3 → −X.
	/// </summary>
	int direction;
	float kvadr;

	float jumpPressedTime = -100f;

	// Use this for initialization
	void Start ()
	{
		kvadr = Random.Range (40f,50f);
		// Reads the quaternion's y component, not degrees: 0° gives 0, 180° gives 1 and −180° −1
		// (both face −Z), +90° is positive and −90° negative, matching the rotations set at the bounds.
		if (transform.rotation.y == 0) {
			direction = 0;
		} else if (transform.rotation.y == 1f) {
			direction = 1;
		} else if (transform.rotation.y == -1f) {
			direction = 1;
		} else if (transform.rotation.y > 0) { 
			direction = 2;
		} else { 
			direction = 3;
		}

		jump = false;
		test_pos = 0;
		old_pos = this.gameObject.transform.position;
		motor = this.gameObject.GetComponent<CharacterMotor> ();

	
	}
	
	// Update is called once per frame
	void Update ()
	{
		test_pos += Time.deltaTime;
		// Jump input stays on while now ≤ jumpPressedTime + 0.2; set at t = 10 to 11, it holds
		// until t = 11.2. The -100 value keeps it off.
		motor.inputJump = Time.time - jumpPressedTime <= 0.2f;
		motor.holdingInputJump = ControlFreak2.CF2Input.GetButton("Jump");

		if (direction == 0) {
			
			// Every 3 s of accumulated time, if the creature has not moved since the last check
			// (stuck at a block), a jump is requested and one extra step is taken; then the timer
			// and the position snapshot restart.
			if (test_pos >= 3) {
				if (Mathf.Round(old_pos.z) == Mathf.Round(transform.position.z)) {
					jumpPressedTime = Time.time + 1;
					gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z + 3f), Time.deltaTime * 3);
				} else {
					jumpPressedTime = -100f;
				}
				test_pos = 0;
				old_pos = gameObject.transform.position;
			}
			// The target is 2 ahead but each step is capped at 3 × deltaTime, so it walks 3 units
			// per second.
			gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z + 2f), Time.deltaTime * 3);
		}
		if (direction == 1) {

			if (test_pos >= 3) {
				if (Mathf.Round(old_pos.z) == Mathf.Round(transform.position.z)) {
					jumpPressedTime = Time.time + 1;
					gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 3f), Time.deltaTime * 3);
				} else {
					jumpPressedTime = -100f;
				}
				test_pos = 0;
				old_pos = gameObject.transform.position;
			}
			gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 2f), Time.deltaTime * 3);
		}
		if (direction == 2) {

			if (test_pos >= 3) {
				if (Mathf.Round(old_pos.x) == Mathf.Round(transform.position.x)) {
					jumpPressedTime = Time.time + 1;
					gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, new Vector3 (gameObject.transform.position.x + 3f, gameObject.transform.position.y, gameObject.transform.position.z), Time.deltaTime * 3);
				} else {
					jumpPressedTime = -100f;
				}
				test_pos = 0;
				old_pos = gameObject.transform.position;
			}
			gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, new Vector3 (gameObject.transform.position.x + 2f, gameObject.transform.position.y, gameObject.transform.position.z), Time.deltaTime * 3);
		}
		if (direction == 3) {

			if (test_pos >= 3) {
				if (Mathf.Round(old_pos.x) == Mathf.Round(transform.position.x)) {
					jumpPressedTime = Time.time + 1;
					gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, new Vector3 (gameObject.transform.position.x - 3f, gameObject.transform.position.y, gameObject.transform.position.z), Time.deltaTime * 3);
				} else {
					jumpPressedTime = -100f;
				}
				test_pos = 0;
				old_pos = gameObject.transform.position;
			}
			gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, new Vector3 (gameObject.transform.position.x - 2f, gameObject.transform.position.y, gameObject.transform.position.z), Time.deltaTime * 3);
		}

		// Past ±kvadr (40–50, fixed per creature in Start) on x or z the creature is turned back
		// along that axis, so it stays in its square; x is tested before z, so x wins when both are out.
		if (transform.position.x >= kvadr && transform.position.x > 0) {
			transform.rotation = Quaternion.Euler (0, -90, 0);
			direction = 3;
		} else if (transform.position.x <= -kvadr && transform.position.x < 0) {
			transform.rotation = Quaternion.Euler (0, 90, 0);
			direction = 2;
		} else if (transform.position.z >= kvadr && transform.position.z > 0) {
			transform.rotation = Quaternion.Euler (0, 180, 0);
			direction = 1;
		} else if (transform.position.z <= -kvadr && transform.position.z < 0) {
			transform.rotation = Quaternion.Euler (0, 0, 0);
			direction = 0;
		}
	}
}
