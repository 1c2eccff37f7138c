using UnityEngine;

public class GolderPelletFeedbackControl : MonoBehaviour
{

    private Animation anim;

    /// <summary>
    /// Plays the received animation backwards, then destroys this object 2 seconds later.
    /// </summary>
    public void StopAndDestroyMyOwnFeedback()
    {
        anim = GetComponent<Animation>();
        string anim_dur = null;

        if (anim != null)
        {
            foreach (AnimationState state in anim)
            {
                Debug.Log(state.name);
                if (state.name == "goldenPreciousReceived_Huge")
                {
                    anim_dur = state.name;
                }
            }
        }

        if (anim != null)
        {
            // If no clip named "goldenPreciousReceived_Huge" exists, anim_dur stays null and this
            // indexer fails.
            anim[anim_dur].speed = -1;
        }
        Destroy(this.gameObject, 2f);

    }

}
