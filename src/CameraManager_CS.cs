using UnityEngine;

/// <summary>
/// The game camera. One finger that moves pans it inside the planets' bounds, two fingers zoom it
/// between minSize and maxSize, and a tap sends the player's fleet to the tapped point.
/// </summary>
public class CameraManager_CS : MonoBehaviour {

	public GameController_CS gameController;
	public TouchEffect_CS touchEffect;
	public float minSize = 2.5f;
	public float maxSize = 10f;

	private Camera gameCamera;
	private float boundTop;
	private float boundBottom;
	private float boundLeft;
	private float boundRight;
	private Vector2 touchStartPos;

	void Awake () {
		gameCamera = GetComponent<Camera>();
	}

	// Update is called once per frame
	void Update () {
		if (Input.touchCount == 1) {
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began) {
				touchStartPos = touch.position;
			} else if (touch.phase == TouchPhase.Moved) {
				// Screen pixels become world units through the orthographic size; the world
				// follows the finger, so the camera moves the other way.
				float unitsPerPixel = 2f * gameCamera.orthographicSize / gameCamera.pixelHeight;
				float x_ = Mathf.Clamp(transform.position.x - touch.deltaPosition.x * unitsPerPixel, boundLeft, boundRight);
				float y_ = Mathf.Clamp(transform.position.y - touch.deltaPosition.y * unitsPerPixel, boundBottom, boundTop);
				transform.position = new Vector3(x_, y_, transform.position.z);
			} else if (touch.phase == TouchPhase.Ended && touch.position == touchStartPos) {
				// A touch that ends where it began is a tap.
				Vector3 tapPos = gameCamera.ScreenToWorldPoint(touch.position);
				gameController.SimpleTap(tapPos);

				TouchEffect_CS touchEffectNew = (TouchEffect_CS)Instantiate(touchEffect);
				touchEffectNew.transform.position = new Vector3(tapPos.x, tapPos.y, 0);
				touchEffectNew.gameObject.SetActive(true);
				touchEffectNew.StartEffect(gameController.playerTeam);
			}
		} else if (Input.touchCount == 2) {
			Touch touch0 = Input.GetTouch(0);
			Touch touch1 = Input.GetTouch(1);
			float prevDist = ((touch0.position - touch0.deltaPosition) - (touch1.position - touch1.deltaPosition)).magnitude;
			float dist = (touch0.position - touch1.position).magnitude;
			// Fingers moving apart zoom in: the size shrinks by the ratio of the distances.
			if (dist > 0) {
				gameCamera.orthographicSize = Mathf.Clamp(gameCamera.orthographicSize * prevDist / dist, minSize, maxSize);
			}
		}
	}

	public void SetInitialPos (Vector3 posRec) {
		transform.position = new Vector3(posRec.x, posRec.y, transform.position.z);
	}

	/// <summary>
	/// The box that the camera centre stays in while panning.
	/// </summary>
	public void SetBounds (float topRec, float bottomRec, float leftRec, float rightRec) {
		boundTop = topRec;
		boundBottom = bottomRec;
		boundLeft = leftRec;
		boundRight = rightRec;
	}

	public float GetActualSize () {
		return gameCamera.orthographicSize;
	}

	public float GetMinSize () {
		return minSize;
	}

	public float GetMaxSize () {
		return maxSize;
	}
}
