using UnityEngine;

/// <summary>
/// The particles swept behind the player when a speed boost is taken.
/// </summary>
public class ParticleSweeper : MonoBehaviour
{
	public ParticleSystem sweepParticles;

	public void ActivateParticleSweeper ()
	{
		sweepParticles.Play ();
	}
}
