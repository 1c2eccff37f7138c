using UnityEngine;

/// <summary>
/// Moves the camera rig with the player, keeping the offset it starts with: along the level always,
/// across it too when followPlayerOnX is set, and not at all when the camera is fixed.
/// </summary>
public class CamMover : MonoBehaviour
{
	public Transform player;
	public Camera cam;
	private bool followPlayerOnX;
	private bool fixedCam;
	private float defaultFov;
	private Vector3 camParentRot;
	private Vector3 offset;

	void Awake ()
	{
		defaultFov = cam.fieldOfView;
	}

	void Start ()
	{
		fixedCam = GameManager.isUsingFixedCam;
		offset = transform.position - player.position;
	}

	void Update ()
	{
		if (fixedCam) {
			return;
		}
		Vector3 target = player.position + offset;
		if (!followPlayerOnX) {
			target.x = transform.position.x;
		}
		transform.position = target;
	}

	public void MoveCamManually (Vector3 direction)
	{
		if (fixedCam) {
			transform.position += direction;
		}
	}

	public void SetCamPos (Vector3 pos)
	{
		transform.position = pos;
	}

	public Vector3 GetCamPos ()
	{
		return transform.position;
	}

	public void SetCamParentRot (Vector3 rot)
	{
		camParentRot = rot;
		transform.rotation = Quaternion.Euler (rot);
	}

	public Vector3 GetCamParentRot ()
	{
		return camParentRot;
	}

	public void SetDefaultFov (float fov)
	{
		defaultFov = fov;
		cam.fieldOfView = fov;
	}

	public float GetDefaultFov ()
	{
		return defaultFov;
	}

	public void Cheat_ChangeDefaultFov (float value)
	{
		SetDefaultFov (defaultFov + value);
	}

	public void Cheat_ChangeCurrentFov (float value)
	{
		cam.fieldOfView += value;
	}

	public bool GetFollowPlayerOnX ()
	{
		return followPlayerOnX;
	}

	public void SetFollowPlayerOnX (bool follow)
	{
		followPlayerOnX = follow;
	}

	public bool GetFixedCam ()
	{
		return fixedCam;
	}

	public void SetFixedCam (bool isFixed)
	{
		fixedCam = isFixed;
	}
}
