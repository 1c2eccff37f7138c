using UnityEngine;

/// <summary>
/// The colour of the waypoints, which the player's shadow follows.
/// </summary>
public class ColorManager : MonoBehaviour
{
	public static int[] activeColorIndexCollection;
	public static bool setActiveColorIndexCollection;
	public Color waypointsBaseColor = Color.white;
	public Color waypointsColor;

	public void SetWaypointsColorMultiplier (float multiplier)
	{
		waypointsColor = waypointsBaseColor * multiplier;
	}
}
