using UnityEngine;

/// <summary>
/// The material of this object's own post effect, which the shield lights up.
/// </summary>
public class PostFxBlock : MonoBehaviour
{
	public Material ownMaterial;
}
