using UnityEngine;

/// <summary>
/// Battle camera control. Sits on the camera, whose localPosition.y is its height above the
/// planet. Two fingers pinch the height between _minHeight and _maxHeight; one finger turns
/// _earth, the pivot the camera hangs from. Other scripts switch it off (enabled = false) while
/// they move the camera themselves, and then no touch moves anything.
/// </summary>
public class PinchZoom : MonoBehaviour {

	public GameObject _earth;

	public float _minHeight = 35f;
	public float _maxHeight = 55f;
	// Height change per pixel of change in finger distance.
	public float _zoomSpeed = 0.05f;
	// Degrees per pixel of finger movement.
	public float _rotateSpeed = 0.2f;

	Quaternion _startRotation = Quaternion.identity;

	/// <summary>
	/// Awake, not Start: Start waits until the component is enabled, and the tutorial turns the
	/// pivot before it enables this.
	/// </summary>
	void Awake() {
		if (_earth != null)
			_startRotation = _earth.transform.localRotation;
	}

	void Update() {
		if (Input.touchCount >= 2) {
			Touch touch0 = Input.GetTouch(0);
			Touch touch1 = Input.GetTouch(1);
			// Fingers moving apart bring the camera down towards the planet.
			float distance = Vector2.Distance(touch0.position, touch1.position);
			float oldDistance = Vector2.Distance(touch0.position - touch0.deltaPosition, touch1.position - touch1.deltaPosition);
			Vector3 position = transform.localPosition;
			position.y = Mathf.Clamp(position.y - (distance - oldDistance) * _zoomSpeed, _minHeight, _maxHeight);
			transform.localPosition = position;
		}
		else if (Input.touchCount == 1 && _earth != null) {
			Touch touch = Input.GetTouch(0);
			if (touch.phase != TouchPhase.Moved)
				return;
			// Sideways movement turns the pivot about its parent's up axis (yaw), up and down
			// movement about its own right axis (pitch).
			Quaternion yaw = Quaternion.AngleAxis(touch.deltaPosition.x * _rotateSpeed, Vector3.up);
			Quaternion pitch = Quaternion.AngleAxis(-touch.deltaPosition.y * _rotateSpeed, Vector3.right);
			_earth.transform.localRotation = yaw * _earth.transform.localRotation * pitch;
		}
	}

	/// <summary>
	/// Puts _earth back to the pitch and yaw it had when the battle started. ButtonSetting calls it
	/// after easing the camera root back, so the final pose is exact.
	/// </summary>
	public void PlacePositionPitchYaw() {
		if (_earth != null)
			_earth.transform.localRotation = _startRotation;
	}
}
