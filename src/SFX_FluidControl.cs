using UnityEngine;

/// <summary>
/// The shield's fluid effect: UpdateFluidColor applies effectColor to this object's renderer.
/// </summary>
public class SFX_FluidControl : MonoBehaviour
{
	public Color effectColor = Color.white;
	public bool mustIncrease;

	public void UpdateFluidColor ()
	{
		GetComponent<Renderer> ().material.color = effectColor;
	}
}
