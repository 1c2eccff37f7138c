using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DigitalRubyShared;

public partial class PlayerController
{
	/// <summary>
	/// The cell being walked to (v) and the cell it is walked from (last), one unit apart.
	/// </summary>
	public class PositionBuffer
	{
		public Vector3 v;
		public Vector3 last;
	}

	// One step per Direction, in its order: Forward, Backward, Right, Left.
	static readonly Vector3[] directionSteps = { Vector3.forward, Vector3.back, Vector3.right, Vector3.left };

	public GameObject thePlayer;
	public GameObject colliderFilter;
	public Image fade_Shield_CD;
	public SFX_FluidControl shield_ActuaSFX;
	public SFX_FluidControl shield_PreSFX;
	public MouthGlow mouthOpen;
	public MouthGlow mouthClosed;
	public int skinType;
	public float minSwipeDistance = 50f;

	public Direction lastComputedDirection;
	public PositionBuffer nextPositionBuffer = new PositionBuffer ();
	public bool isMovingToNextPosition;
	public bool isMoving;
	public bool mouthOpennedByItself;
	public bool mouthOpennedBySwipe;

	float swipeSpeedBoost;
	SnakeColorType snakeColorType;
	Vector3 swipeStartPosition;

	/// <summary>
	/// GameManager.shieldOn under the name this class uses.
	/// </summary>
	bool shieldOn {
		get { return GameManager.shieldOn; }
		set { GameManager.shieldOn = value; }
	}

	void Awake ()
	{
		nextPositionBuffer.v = nextPositionBuffer.last = thePlayer.transform.position;
	}

	// Reads a swipe from a pointer press and release, as a touch gives them.
	void Update ()
	{
		if (!gameScript.swipeInputReceiver.activeSelf)
			return;
		if (Input.GetMouseButtonDown (0))
			swipeStartPosition = Input.mousePosition;
		if (!Input.GetMouseButtonUp (0))
			return;

		Vector3 swipe = Input.mousePosition - swipeStartPosition;
		if (swipe.magnitude < minSwipeDistance)
			return;
		if (Mathf.Abs (swipe.x) > Mathf.Abs (swipe.y)) {
			gestureDirection = swipe.x > 0 ? SwipeGestureRecognizerDirection.Right : SwipeGestureRecognizerDirection.Left;
			lastComputedDirection = swipe.x > 0 ? Direction.Right : Direction.Left;
		} else {
			gestureDirection = swipe.y > 0 ? SwipeGestureRecognizerDirection.Up : SwipeGestureRecognizerDirection.Down;
			lastComputedDirection = swipe.y > 0 ? Direction.Forward : Direction.Backward;
		}
		newSwipeDirection = gestureDirection.ToString ();

		OpenMouth ();
		mouthOpennedBySwipe = true;
		// A moving player turns on reaching its next cell; a still one sets off from its own.
		if (!isMoving) {
			SetIsMoving (true);
			SetNextPosition (lastComputedDirection, thePlayer.transform.position);
		}
	}

	public void SetNextPosition (Direction direction, Vector3 from)
	{
		nextPositionBuffer.last = from;
		nextPositionBuffer.v = isMoving ? from + directionSteps [(int)direction] : from;
	}

	void movePlayer (Quaternion rotation, PositionBuffer buffer)
	{
		if (!isMoving)
			return;
		thePlayer.transform.position = Vector3.MoveTowards (thePlayer.transform.position, buffer.v, StepLength ());
		isMovingToNextPosition = thePlayer.transform.position != buffer.v;
		if (!isMovingToNextPosition)
			SetNextPosition (lastComputedDirection, buffer.v);
	}

	/// <summary>
	/// How far the player goes this step: its speed plus the swipe boost.
	/// </summary>
	float StepLength ()
	{
		return (playerVelocity + swipeSpeedBoost) * Time.deltaTime;
	}

	public void SetIsMoving (bool value)
	{
		isMoving = value;
	}

	public void SetSwipeSpeedBoost (float value)
	{
		swipeSpeedBoost = value;
	}

	public void OpenMouth ()
	{
		mouthTop.SetActive (false);
		mouthBottom.SetActive (true);
		shape_Side_Normal.SetActive (false);
	}

	public void CloseMouth ()
	{
		mouthOpennedBySwipe = false;
		mouthTop.SetActive (true);
		mouthBottom.SetActive (false);
		shape_Side_Normal.SetActive (true);
	}

	/// <summary>
	/// Stops the shield buff and its effects at once.
	/// </summary>
	IEnumerator EndShield ()
	{
		StopCoroutine ("BuffMove");
		shieldOn = false;
		playerScript.ShieldOff ();
		AllGameManager.Instance.StopLoopingHaptic ();
		KissSound.volume = 0f;
		ShieldGainedSound.loop = false;
		ShieldGainedSound.volume = 0f;
		yield break;
	}

	/// <summary>
	/// On revive, puts the player back on the cell it left before it died, standing still.
	/// </summary>
	public void RestoreSnakeAtPreviousState ()
	{
		thePlayer.transform.position = nextPositionBuffer.last;
		SetNextPosition (lastComputedDirection, nextPositionBuffer.last);
		colliderFilter.SetActive (true);
	}

	/// <summary>
	/// Walks the player onto the exit pole, whose confetti then runs; nothing on the way is touched.
	/// </summary>
	public IEnumerator PlayEndMapAnimation ()
	{
		GetComponent<SphereCollider> ().enabled = false;
		Vector3 polePosition = gameScript.exitPole.transform.position;
		while (thePlayer.transform.position != polePosition) {
			thePlayer.transform.position = Vector3.MoveTowards (thePlayer.transform.position, polePosition, StepLength ());
			yield return null;
		}
		gameScript.exitPole.GetComponent<PoleController> ().ActivateConfetti ();
	}

	public void SetSnakeColorType (string type)
	{
		snakeColorType = (SnakeColorType)System.Enum.Parse (typeof (SnakeColorType), type);
	}

	public string GetSnakeColorType ()
	{
		return snakeColorType.ToString ();
	}
}
