/*
 * Carries camera position, axis rotation, default field of view, snake type and a top-UI flag
 * across a scene load. GameManager.CreateCheatSettings fills it. GameManager's Awake reads it back
 * when it finds an object tagged CheatSettings.
 */
using UnityEngine;

public class CheatSettings : MonoBehaviour
{
	private Vector3 camPos;
	private Vector3 camRot;
	private float defaultFov;
	private string snakeType;
	private bool hideTopUI;

	// Use this for initialization
	void Start ()
	{
		// DontDestroyOnLoad lets these values outlive the scene reload that the cheat menu
		// triggers.
		DontDestroyOnLoad (gameObject);
	}

	public void SetCamPos (Vector3 pos)
	{
		camPos = pos;

	}

	public Vector3 GetCamPos ()
	{
		return camPos;

	}

	public void SetCamAxisRot (Vector3 rot)
	{
		camRot = rot;

	}

	public Vector3 GetCamAxisRot ()
	{
		return camRot;

	}

	public void SetDefaultFov (float fov)
	{
		defaultFov = fov;
	}

	public float GetDefaultFov ()
	{
		return defaultFov;
	}

	public void SetSnakeType (string type)
	{
		snakeType = type;
	}

	public string GetSnakeType ()
	{
		return snakeType;
	}

	/// <summary>
	/// GameManager stores scoreUI.isActiveAndEnabled here and later passes the value to
	/// Cheat_HideTopUI as its status, so true means the top UI is shown.
	/// </summary>
	public void SetMustHideTopUI (bool status)
	{
		hideTopUI = status;
	}

	public bool GetMustHideTopUI ()
	{
		return hideTopUI;
	}
}
