// Stand-in for the shader-driven glow effect on the player's mouth (rendering, not rebuilt): it
// only holds the brightness value that PlayerController raises and lowers.
using UnityEngine;

public class MouthGlow : MonoBehaviour
{
	public GlowStyle style = new GlowStyle ();

	public class GlowStyle
	{
		public DisplaySettings displaySettings = new DisplaySettings ();
	}

	public class DisplaySettings
	{
		public float formulaExtraBrightness = 1f;
	}
}
