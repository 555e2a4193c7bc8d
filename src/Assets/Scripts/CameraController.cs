/*
 * Third-person orbit camera: mouse X turns the target about its vertical axis, mouse Y tilts a
 * pivot parented to the target, and the camera trails the target at a fixed offset while looking
 * at the pivot. mode is the state shared with the coroutines: 0 follows, 1 freezes the camera, 2
 * shrinks the field of view each frame. PauseCamera moves through 0, 1 and 2 and then has the
 * LevelLoader load the lose screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour {
	public Transform target;
	Vector3 offset;
	public float rotateSpeed;
	public Transform pivot;
	public GameObject LevelLoader;
	public float maxViewAngle;
	public float minViewAngle;
	public int validOpening = 0;
	public bool invertY;

	public int mode;

	void Start () {
		mode = 0;

		offset = new Vector3(0, 20, 24);
		pivot.transform.position = target.transform.position;	
		pivot.transform.parent = target.transform;

		Cursor.lockState = CursorLockMode.Locked;
    	Cursor.visible = false;
	}

	void LateUpdate () {
		float horizontal = Input.GetAxis ("Mouse X") * rotateSpeed;
		float vertical = Input.GetAxis ("Mouse Y") * rotateSpeed;

		if (invertY) {
			pivot.Rotate(vertical, 0f, 0f);
		} else {
			pivot.Rotate(-vertical, 0f, 0f);
		}

		// Euler x is reported in 0 to 360, so downward tilt past maxViewAngle shows up below 180,
		// and upward tilt shows up above 180; with minViewAngle 30, a reading of 300 is reset to
		// 330.
		if (pivot.rotation.eulerAngles.x > maxViewAngle) {
			if (pivot.rotation.eulerAngles.x < 180f) {
				pivot.rotation = Quaternion.Euler(maxViewAngle, 0.0f, 0.0f);
			}
		}
		if (pivot.rotation.eulerAngles.x > 180f) {
			if (pivot.rotation.eulerAngles.x < 360f - minViewAngle) {
				pivot.rotation = Quaternion.Euler(360f - minViewAngle, 0.0f, 0.0f);
			}
		}

		float desY = target.eulerAngles.y;
		Quaternion currRotation = Quaternion.Euler(70, desY, 0);

		if (mode == 0) {
			target.Rotate(0f, horizontal, 0f);
			// The offset is turned by a fixed 70 degree pitch and the target's yaw only, so mouse
			// Y tilt moves the look point, not the camera position.
			transform.position = target.position - (currRotation * offset);
			if (transform.position.y < target.position.y) {
				transform.position = new Vector3(transform.position.x,target.position.y-0.5f,transform.position.z);
			}
			transform.LookAt(pivot);
		}

		if (mode == 2) {
			// Unscaled time keeps the zoom running while timeScale is 0, giving about 0.2 degrees
			// per frame at 60 fps.
			GetComponent<Camera>().fieldOfView -= 0.2f * Time.unscaledDeltaTime * 60f;
		}

	}

	public IEnumerator PauseCamera() {
		// Only starts from follow mode, so repeated calls during the sequence do nothing.
		if (mode != 0) yield break;
		mode = 1;
		
		Debug.Log("Pre yeild");
		GetComponent<Camera>().fieldOfView += 10f;
		yield return new WaitForSecondsRealtime(0.5f);
		StartCoroutine(ZoomIn());
		yield return new WaitForSecondsRealtime(1f);
		LevelLoader.GetComponent<LevelLoader>().LoadLevel("loseScreen");
	}

	public IEnumerator ZoomIn() {
		mode = 2;
		yield return null;

	}




}
