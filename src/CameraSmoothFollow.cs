using UnityEngine;

[System.Serializable]
public class CameraSmoothFollow : MonoBehaviour {
	public Transform target;
	// Height above and distance behind the target, and a shift of the camera along z.
	public float height = 5.0f;
	public float distance = 10.0f;
	public float TransformPosZ = 0.0f;
	// How fast the camera closes on its place, per second.
	public float damping = 3.0f;

	public virtual void LateUpdate () {
		Vector3 wantedPosition = target.position + new Vector3(0, height, TransformPosZ - distance);
		transform.position = Vector3.Lerp(transform.position, wantedPosition, damping * Time.deltaTime);
		transform.LookAt(target);
	}
}
