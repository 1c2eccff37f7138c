/*
 * On its first call only, shows the pole's first and sixth children and plays BallBody_Celebrate
 * on the object named Ball Body. confettiActive blocks any repeat.
 */
using UnityEngine;

public class PoleController : MonoBehaviour {


    public bool confettiActive = false;

    public void ActivateConfetti()
    {
        if(confettiActive == false)
        {
            confettiActive = true;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(5).gameObject.SetActive(true);

            var newAnimation = GameObject.Find("Ball Body").GetComponent<Animation>();
            newAnimation.Play("BallBody_Celebrate");
        }
    }
}
