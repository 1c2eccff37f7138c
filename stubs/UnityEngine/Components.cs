// Stand-in for the Unity engine, not the engine itself: plain components that hold values (nothing is drawn or played), and UnityEngine.UI.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Every collider carries a radius here and overlaps are tested as spheres, while in Unity
	/// radius belongs to SphereCollider and CapsuleCollider, not to Collider.
	/// </summary>
	public class Collider : Behaviour
	{
		public float radius = 0.5f;
	}

	public class SphereCollider : Collider
	{
	}

	// No physics in the stand-in: forces are ignored.
	public class Rigidbody : Component
	{
		public void AddForce (Vector3 force)
		{
		}
	}

	public class Renderer : Behaviour
	{
		Material mat;

		public Material material { get => mat ?? (mat = new Material ()); set => mat = value; }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public float time = 0.1f;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, Color> colors = new ();

		/// <summary>
		/// Named colors are kept apart from color here, while in Unity color is the material's main
		/// color property, so setting that property by name changes it.
		/// </summary>
		public void SetColor (string name, Color value) => colors[name] = value;
	}

	public class MaterialPropertyBlock
	{
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
	}

	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	// No sound device: playing only sets isPlaying.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f, volume = 1f;
		public bool loop, isPlaying;

		public void Play () => isPlaying = true;
	}

	public class AudioClip : Object
	{
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying, enableEmission = true;

		public void Play () => isPlaying = true;
	}

	public enum PlayMode
	{
		StopSameLayer, StopAll
	}

	// A state is made the first time its clip is played; lastPlayed names the clip last asked for.
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new ();
		public string lastPlayed;

		public AnimationState this[string name] => states.Find (s => s.name == name);
		public void Play (string animation) => Select (animation);
		public void CrossFade (string animation) => Select (animation);
		public void CrossFadeQueued (string animation) => Select (animation);
		public void CrossFadeQueued (string animation, float fadeLength, PlayMode mode) => Select (animation);
		public IEnumerator GetEnumerator () => states.GetEnumerator ();

		void Select (string animation)
		{
			if (this[animation] == null)
				states.Add (new AnimationState { name = animation });
			lastPlayed = animation;
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	public class Animator : Behaviour
	{
		public string lastTrigger;

		public void SetTrigger (string name) => lastTrigger = name;
	}

	public struct LayerMask
	{
	}

	public class SerializeFieldAttribute : Attribute
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max)
		{
		}
	}

	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute (string menuName)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1f;
		public Color color = Color.white;

		public float fillAmount { get => fill; set => fill = Mathf.Clamp01 (value); }
	}
}
