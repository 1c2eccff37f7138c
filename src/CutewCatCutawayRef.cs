using UnityEngine;

/// <summary>
/// Gives the cutaway mouths fixed chase and idle points to head for.
/// </summary>
public class CutewCatCutawayRef : MonoBehaviour
{

    //This component keeps at hand the reference of Chase Pos and Idle Pos 
    //which are used on the other Cute CatCutaway Prefabs (SmallMouth/FakeMouth/Catcher1/Catcher2)
    //Useful to make sure cat mouths will go directly towards the head (instead of just tracking the player)

    public Transform posWhenChasing;
    public Transform posWhenIdle; 
}
