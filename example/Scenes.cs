// The host's scenes: what the engine would load from the project's scene files, built in code.
// Inspector fields that a builder leaves unset are filled by Fill with new blank objects.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The level, one row per z from the top, one column per x from -7; what each letter places:
	/// </summary>
	static readonly string[] levelRows = {
		"       |  ",
		"       X  ",
		"       E  ",
		"       S  ",
		"       o  ",
		"BHFMCG>@.E",
	};
	/// <summary>
	/// Printed with the grid by BuildMain; a character with no case in BuildCell, such as the space
	/// or '.', places nothing.
	/// </summary>
	const string legend = "@ spawn, o golden pellet, S shield gauge, E enemy, X level end, | exit pole, > speed boost, G speed gauge, C catch mouth, M exit mouth, F passing face, H huge cat, B balloon";

	/// <summary>
	/// Set by Host.Start from --test-mode before Register, and copied into MyAdManager.testMode
	/// each time BuildLogo runs.
	/// </summary>
	public static bool adTestMode;

	public static void Register ()
	{
		// Index 0 is the scene Host.Start loads first; the name Main matches
		// Constants.SCENE_NAME_PLAY.
		Engine.RegisterScene (0, "Logo", BuildLogo);
		Engine.RegisterScene (1, "Main", BuildMain);
	}

	static void BuildLogo ()
	{
		GameObject ads = new GameObject ("AdManager");
		ads.AddComponent<MaxAdCtrl> ();
		ads.AddComponent<AdmobManager> ();
		MyAdManager adManager = ads.AddComponent<MyAdManager> ();
		adManager.numLvNoAds = 3;
		adManager.testMode = adTestMode;
		// Fill leaves the int and bool set above alone, because boxed value types are never null,
		// but gives each unset public or serialized string declared on these classes, such as an
		// ad unit id, the value "sample-" plus the field name.
		Fill (ads.GetComponent<MaxAdCtrl> (), ads.GetComponent<AdmobManager> (), adManager);
		new GameObject ("Logo").AddComponent<Logo_Controller> ();
	}

	static void BuildMain ()
	{
		GameObject manager = new GameObject ("GameManager");
		GameManager game = manager.AddComponent<GameManager> ();
		manager.AddComponent<AllGameManager> ();
		game.colorManager = manager.AddComponent<ColorManager> ();
		game.mazeBuilder = manager.AddComponent<MazeBuilder> ();
		game.playerMoveSpeedDefault = 5f;
		game.swipeSpeedBoost = 5f;
		game.comboNeededForShield = 20f;
		game.subLevel_Icons = new [] { New<Image> ("SubLevel1"), New<Image> ("SubLevel2"), New<Image> ("SubLevel3") };
		game.imgFade = New<Image> ("FreeCoinCooldown");
		// The free-coin cooldown image starts empty.
		game.imgFade.fillAmount = 0f;
		game.ouchFeedback = New<Text> ("OuchFeedback").gameObject;
		// Each field is assigned inside the array initializer, then every object in the array is
		// deactivated, ouchFeedback included; Status lists these as panels only once something
		// activates them.
		foreach (GameObject hidden in new [] { game.gBaloon = Blank ("Balloon"), game.revive_NoThanks_Parent = Blank ("Revive"), game.tapToContinueUI = Blank ("TapToContinue"), game.cheatsToDisplay = Blank ("CheatMenu"), game.ouchFeedback })
			hidden.SetActive (false);
		game.ui_To_Disable_At_Start = new [] { Blank ("StartUI") };

		// BuildCell's '@' case finds this object by name, so it must exist before the grid is
		// built.
		GameObject spawn = Blank ("SpawnPoint");
		game.mazeBuilder.playerSpawnPoint = spawn.transform;
		// The player is built before the camera rig, whose CamMover is given the player's
		// transform.
		PlayerController player = BuildPlayer (game);
		game.gameStarter = player.gameObject;
		game.playerController = player;
		game.playerBall = player.playerScript;

		// The rig starts at (0, 10, -5); with the player still at the spawn cell (0, 0, 0),
		// CamMover's Start takes that as its offset.
		GameObject rig = new GameObject ("CamRig");
		rig.transform.position = new Vector3 (0f, 10f, -5f);
		GameObject camera = new GameObject ("Main Camera");
		camera.transform.SetParent (rig.transform);
		game.cam = camera.AddComponent<Camera> ();
		camera.AddComponent<Cam_Debber> ();
		game.camDummy = rig;
		game.camMover = rig.AddComponent<CamMover> ();
		game.camMover.cam = game.cam;
		game.camMover.player = player.transform;

		GameObject fade = new GameObject ("Fade");
		FadeOutManager fadeManager = fade.AddComponent<FadeOutManager> ();
		// The canvas group and the 0.5 s opacity time go into non-public fields, so they are set
		// by name.
		SetField (fadeManager, "canvasGroup", fade.AddComponent<CanvasGroup> ());
		SetField (fadeManager, "opacityTime", 0.5f);
		fadeManager.enabled = false;
		game.fadeManager = fadeManager;

		game.confettiRain = New<ParticleSystem> ("ConfettiRain");
		// ConfettiMoveUp starts disabled, so the confetti does not climb until it is enabled.
		game.confettiRain.gameObject.AddComponent<ConfettiMoveUp> ().enabled = false;

		// Creatures come before the grid because the golden pellet case looks up PelletFeedback,
		// which BuildCreatures makes, by name.
		BuildCreatures (game);
		Console.WriteLine ("Level (x from -7 to 2, z from 5 down to 0): " + legend);
		// Row r maps to z = 5 - r and column c to x = c - 7: the '@' in row 5, column 7 lands at
		// (0, 0, 0) and the 'X' in row 1, column 7 at (0, 0, 4).
		for (int row = 0; row < levelRows.Length; row++) {
			Console.WriteLine ("  z=" + (levelRows.Length - 1 - row) + " " + levelRows [row]);
			for (int column = 0; column < levelRows [row].Length; column++)
				BuildCell (game, levelRows [row] [column], new Vector3 (column - 7, 0f, levelRows.Length - 1 - row));
		}
		// Runs last so every field set by hand above is kept; the player's two components are
		// filled only after BuildPlayer has wired them.
		Fill (game, player, player.playerScript);
	}

	/// <summary>
	/// Child order matters here: the body's children come out as Ball Body at index 0,
	/// ColliderFilter 1, Trail 2 and ShieldFluid 3.
	/// </summary>
	static PlayerController BuildPlayer (GameManager game)
	{
		GameObject body = new GameObject ("Player");
		body.tag = "Player";
		PlayerController player = body.AddComponent<PlayerController> ();
		player.playerScript = body.AddComponent<Playerball> ();
		player.playerScript.thePlayer = player;
		player.gameScript = game;
		player.thePlayer = body;
		body.AddComponent<SphereCollider> ().enabled = false;
		body.AddComponent<Rigidbody> ();
		body.AddComponent<MeshRenderer> ();
		body.AddComponent<Animator> ();
		body.AddComponent<PostFxBlock> ().ownMaterial = new Material ();
		body.AddComponent<ParticleSweeper> ().sweepParticles = body.AddComponent<ParticleSystem> ();

		// Child 0 is the body, whose child 7 holds the mouth animation; child 2 holds the trail.
		GameObject ballBody = Child (body, "Ball Body");
		ballBody.AddComponent<Animation> ();
		ballBody.AddComponent<MoveLeftRight> ();
		ballBody.AddComponent<Rigidbody> ();
		player.playerBody = ballBody;
		player.mouthTop = Child (ballBody, "MouthTop");
		player.mouthBottom = Child (ballBody, "MouthBottom");
		player.shape_Side_Normal = Child (ballBody, "ShapeSideNormal");
		player.triggerColl = Child (ballBody, "TriggerCollider");
		// BodyPart4 to BodyPart6 take indices 4 to 6 after MouthTop, MouthBottom, ShapeSideNormal
		// and TriggerCollider at 0 to 3, so Mouth lands at index 7.
		for (int i = 4; i < 7; i++)
			Child (ballBody, "BodyPart" + i);
		Child (ballBody, "Mouth").AddComponent<Animation> ();
		player.colliderFilter = Child (body, "ColliderFilter");
		Child (body, "Trail").AddComponent<TrailRenderer> ();

		GameObject fluid = Child (body, "ShieldFluid");
		fluid.AddComponent<MeshRenderer> ();
		// One SFX_FluidControl is shared by PlayerController and Playerball.
		player.shield_ActuaSFX = player.playerScript.shieldSFXControl = fluid.AddComponent<SFX_FluidControl> ();
		player.speedUpFeedback = New<Animation> ("SpeedUpFeedback").gameObject;
		player.speedChargingParticle = New<ParticleSystem> ("SpeedChargingParticle").gameObject;
		// The player starts inactive, which also leaves every child built above inactive in the
		// hierarchy.
		body.SetActive (false);

		// A separate Player(Clone) object, not parented to the player, carries the IntroTrail
		// child.
		Child (new GameObject ("Player(Clone)"), "IntroTrail").AddComponent<TrailRenderer> ();
		New<TrailRenderer> ("Shadower");
		return player;
	}

	/// <summary>
	/// Places one grid letter: '@' moves both the spawn point and the player and returns early, and
	/// a letter with no case leaves cell null so nothing is placed.
	/// </summary>
	static void BuildCell (GameManager game, char letter, Vector3 position)
	{
		GameObject cell = null;
		switch (letter) {
		case '@':
			GameObject.Find ("SpawnPoint").transform.position = position;
			game.playerController.transform.position = position;
			return;
		case 'o':
			// GameObject.Find returns null when no object has the name, so feedbackToSpawn is set
			// only because BuildCreatures has already made PelletFeedback.
			GoldenPellet pellet = Trigger ("GoldenPellet", "Untagged").AddComponent<GoldenPellet> ();
			pellet.feedbackToSpawn = GameObject.Find ("PelletFeedback");
			cell = pellet.gameObject;
			break;
		case 'S':
			cell = Trigger ("ShieldGauge", "ShieldGauge");
			break;
		case 'E':
			cell = Trigger ("Enemy", "enemy");
			cell.AddComponent<EnemyScript> ();
			break;
		case 'X':
			cell = Trigger ("EndLevel", "EndLevel");
			break;
		case '|':
			// The reference object stays at the grid position, (0, 0, 5) for the '|' in the top
			// row, while the pole itself is raised 100 units above it.
			game.exitPoleRefPos = Blank ("ExitPoleRef");
			game.exitPoleRefPos.transform.position = position;
			game.exitPole = Blank ("ExitPole");
			game.exitPole.AddComponent<PoleController> ();
			// Six pole parts are made under the pole, all inactive.
			for (int i = 0; i < 6; i++)
				Child (game.exitPole, "PolePart" + i).SetActive (false);
			cell = game.exitPole;
			position += new Vector3 (0f, 100f, 0f);
			break;
		case '>':
			cell = Trigger ("SpeedBoost", "speedBoost");
			break;
		case 'G':
			cell = Trigger ("SpeedGauge", "speedGauge");
			break;
		case 'C':
			cell = Creature<CuteCat_CatchMouth> ("CatchMouth");
			break;
		case 'M':
			cell = Creature<CuteCat_ExitMouthWhenSpottingPlayer> ("ExitMouth");
			break;
		case 'F':
			cell = Creature<CuteCat_CatchMouth_PassingCutawyFace> ("PassingFace");
			break;
		case 'H':
			cell = Creature<CuteCat_Huge> ("HugeCat");
			break;
		case 'B':
			cell = Creature<BaloonBonus> ("BalloonBonus");
			break;
		}
		if (cell != null)
			cell.transform.position = position;
	}

	/// <summary>
	/// The creatures that stand beside the level, away from the player's routes.
	/// </summary>
	static void BuildCreatures (GameManager game)
	{
		// These creatures stand at x 10 to 14, outside the grid's x range of -7 to 2.
		Creature<CuteCat_Small> ("SmallCat").transform.position = new Vector3 (10f, 0f, 0f);
		CutewCatCutawayRef cutaway = New<CutewCatCutawayRef> ("CutawayRef");
		cutaway.posWhenChasing = Blank ("ChasePos").transform;
		cutaway.posWhenIdle = Blank ("IdlePos").transform;
		cutaway.posWhenChasing.position = new Vector3 (12f, 0f, 2f);
		// This one tracks the cutaway reference, while the one below is given the chase position
		// as a fixed target instead.
		CuteCat_Small_LookCloser lookCloser = Creature<CuteCat_Small_LookCloser> ("LookCloser").GetComponent<CuteCat_Small_LookCloser> ();
		lookCloser.transform.position = new Vector3 (12f, 0f, 0f);
		lookCloser.linkedToCuteCatCutaway = true;
		lookCloser.cuteCatToTrack = cutaway;
		lookCloser.speed = 2f;
		CuteCat_Small_LookCloser alone = Creature<CuteCat_Small_LookCloser> ("LookCloserAlone").GetComponent<CuteCat_Small_LookCloser> ();
		alone.transform.position = new Vector3 (12f, 0f, 4f);
		alone.targetPos = cutaway.posWhenChasing;
		alone.speed = 2f;
		Creature<ClickenMouse> ("ClickenMouse").AddComponent<Animator> ();
		New<CuteCat_ShadowProj> ("ShadowProj").triggerColl = Blank ("ShadowTrigger");
		// The spoon and the tail share (14, 0, 0), and the tail is the player's only tail block.
		GameObject spoon = Trigger ("Spoon", "Untagged");
		spoon.AddComponent<Spoon> ();
		spoon.AddComponent<Rigidbody> ();
		GameObject tail = Trigger ("Tail", "tail");
		spoon.transform.position = tail.transform.position = new Vector3 (14f, 0f, 0f);
		game.playerController.gotTailBlock = new [] { tail };
		// Made here, before the grid, for the golden pellet cells to find by name; its animation
		// is told to play the named clip straight away.
		New<GolderPelletFeedbackControl> ("PelletFeedback").gameObject.AddComponent<Animation> ().Play ("goldenPreciousReceived_Huge");
	}

	/// <summary>
	/// A named object with the given tag and a sphere collider of radius 0.3, used for pickups and
	/// creatures alike.
	/// </summary>
	static GameObject Trigger (string name, string tag)
	{
		GameObject trigger = new GameObject (name);
		trigger.tag = tag;
		trigger.AddComponent<SphereCollider> ().radius = 0.3f;
		return trigger;
	}

	/// <summary>
	/// Creatures are untagged triggers carrying an Animation and the creature component T.
	/// </summary>
	static GameObject Creature<T> (string name) where T : MonoBehaviour
	{
		GameObject creature = Trigger (name, "Untagged");
		creature.AddComponent<Animation> ();
		creature.AddComponent<T> ();
		return creature;
	}

	/// <summary>
	/// Blank objects get a RectTransform, as UI elements do.
	/// </summary>
	static GameObject Blank (string name)
	{
		return new GameObject (name, typeof (RectTransform));
	}

	static T New<T> (string name) where T : Component
	{
		return Blank (name).AddComponent<T> ();
	}

	/// <summary>
	/// The child sits at its parent's origin, and its index under the parent follows the order of
	/// Child calls.
	/// </summary>
	static GameObject Child (GameObject parent, string name)
	{
		GameObject child = new GameObject (name);
		child.transform.SetParent (parent.transform);
		child.transform.localPosition = Vector3.zero;
		return child;
	}

	/// <summary>
	/// Reaches private fields by name; a name with no matching field makes GetField return null and
	/// SetValue throw.
	/// </summary>
	static void SetField (object target, string name, object value)
	{
		target.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue (target, value);
	}

	/// <summary>
	/// Fills the unset inspector fields of the object's game components: a blank object with the
	/// component the field asks for, an empty array, a new plain value, or a sample string.
	/// </summary>
	static void Fill (params Component[] components)
	{
		foreach (Component component in components) {
			// DeclaredOnly leaves fields inherited from a base class as they are.
			foreach (FieldInfo field in component.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				// Renderer cannot be added as a component, so a Renderer field gets a
				// MeshRenderer; any other component type is added as declared.
				Type type = field.FieldType;
				// Private fields without SerializeField are skipped, as is any field already
				// holding a value; a value-type field boxes to non-null, so it is never touched.
				if ((!field.IsPublic && field.GetCustomAttribute<SerializeFieldAttribute> () == null) || field.GetValue (component) != null)
					continue;
				object value = null;
				if (type == typeof (string))
					value = "sample-" + field.Name;
				else if (type == typeof (GameObject))
					value = Blank (field.Name);
				else if (typeof (Component).IsAssignableFrom (type))
					value = Blank (field.Name).AddComponent (type == typeof (Renderer) ? typeof (MeshRenderer) : type);
				else if (type.IsArray)
					value = Array.CreateInstance (type.GetElementType (), 0);
				else if (type.IsClass && type.GetConstructor (Type.EmptyTypes) != null)
					value = Activator.CreateInstance (type);
				// A type no rule covers, such as an interface or a class without a parameterless
				// constructor, stays null.
				if (value != null)
					field.SetValue (component, value);
			}
		}
	}
}
