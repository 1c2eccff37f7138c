using UnityEngine;
using UnityEngine.UI;

public class SnakeColorGimmick : MonoBehaviour
{
	/// <summary>
	/// Static counters, shared across scenes until the app closes.
	/// </summary>
	public static int kills;
	public static int counter = 0; //number of times targethead is spawned
	public static bool gimmickOn = false; // this turn on/off the targethead + hodead color gimmick
}
