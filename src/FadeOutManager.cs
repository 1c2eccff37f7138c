/*
 * Fades a CanvasGroup in from transparent to opaque. Each frame the alpha takes the timer value,
 * which then grows by deltaTime/opacityTime, so with opacityTime 0.5 the fade takes half a second.
 * Once the timer reaches 1, the alpha is held at 1.
 */
using UnityEngine;

public class FadeOutManager : MonoBehaviour
{
    float opacityTimer = 0;
    [SerializeField] float opacityTime;
    [SerializeField] CanvasGroup canvasGroup;

    // Update is called once per frame
	void Update ()
    {
        if (opacityTimer >= 1)
        {
            canvasGroup.alpha = 1;

        }
        else
        {
            canvasGroup.alpha = opacityTimer;
            opacityTimer = opacityTimer + Time.deltaTime/opacityTime;
        }
    }
}
