using UnityEngine;

/// <summary>
/// Caches the first Animator found on this object or its children.
/// </summary>
public class ClickenMouse : MonoBehaviour
{
    public Animator anim;
    // Use this for initialization
    void Start()
    {
        anim = GetComponentInChildren<Animator>();
    }
}
