// Stand-in for the NiceVibrations haptics plug-in (a device, not rebuilt): each call prints a line.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
	public enum HapticTypes
	{
		Selection,
		Success,
		Failure,
		LightImpact,
		HeavyImpact
	}

	public static class MMVibrationManager
	{
		public static void Haptic (HapticTypes type)
		{
			Debug.Log ("[haptic] " + type);
		}

		public static void ContinuousHaptic (float intensity, float sharpness, float duration, float fallbackIntensity, GameObject owner, bool fallbackOnly, HapticTypes fallbackType, bool alsoRumble, bool threaded)
		{
			Debug.Log ("[haptic] continuous " + fallbackType + " for " + duration + " s");
		}

		public static void StopContinuousHaptic (bool alsoRumble)
		{
			Debug.Log ("[haptic] continuous stopped");
		}
	}
}
