// Stand-in for the SleekRender post-processing settings (a renderer, not rebuilt): the values only.
using UnityEngine;

namespace SleekRender
{
	public class SleekRenderSettings
	{
		public float vignetteBeginRadius;
		public bool vignetteEnabled;
		public Color vignetteColor;
	}
}
