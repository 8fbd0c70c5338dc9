using UnityEngine;

/// <summary>
/// The on-screen steering wheel. Dragging turns it up to maxAngle either way; letting go
/// centres it. GetAngle gives the turn as -1 (full left) to 1 (full right).
/// </summary>
public class wheelrotate : MonoBehaviour {
	public float maxAngle = 180f;
	static float angle;

	void Start () {
		angle = 0f;
	}

	public static float GetAngle () {
		return angle;
	}

	void OnDrag (Vector2 delta) {
		if (manager.isWheelDis)
			return;
		angle = Mathf.Clamp (angle + delta.x / maxAngle, -1f, 1f);
		transform.eulerAngles = new Vector3 (0f, 0f, -angle * maxAngle);
	}

	void OnPress (bool isPressed) {
		if (isPressed || manager.isWheelDis)
			return;
		angle = 0f;
		transform.eulerAngles = Vector3.zero;
	}
}
