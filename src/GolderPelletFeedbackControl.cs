/*
 * Finds the animation state named goldenPreciousReceived_Huge and sets its speed to -1 so it plays
 * backwards. It then destroys its own object two seconds later.
 */
using UnityEngine;

public class GolderPelletFeedbackControl : MonoBehaviour
{

    private Animation anim;

    public void StopAndDestroyMyOwnFeedback()
    {
        anim = GetComponent<Animation>();
        string stateName = null;

        if (anim != null)
        {
            // Every state name is logged while searching.
            foreach (AnimationState state in anim)
            {
                Debug.Log(state.name);
                if (state.name == "goldenPreciousReceived_Huge")
                {
                    stateName = state.name;
                }
            }
        }

        if (anim != null)
        {
            // If no clip named "goldenPreciousReceived_Huge" exists, stateName stays null and this
            // indexer fails.
            anim[stateName].speed = -1;
        }
        // The 2-second delay gives the reversed clip time to play before the object is destroyed.
        Destroy(this.gameObject, 2f);

    }

}
