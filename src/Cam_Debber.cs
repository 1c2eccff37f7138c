/*
 * Shakes this object around the local position it had when enabled. While the shared shakeDuration
 * is positive, each frame adds a random offset of up to shakeAmount and subtracts deltaTime times
 * decreaseTime. Once it reaches zero, the position snaps back.
 */
using UnityEngine;

public class Cam_Debber : MonoBehaviour {
    public static float shakeDuration= 0f, shakeAmount=.07f, decreaseTime=1.0f;
    Vector3 originalPos;
    private void Awake()
    {
        shakeDuration = 0f;
    }
    private void OnEnable()
    {
        originalPos = transform.localPosition;
    }
    // Update is called once per frame
    void Update () {
		if(shakeDuration > 0)
        {
            transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            shakeDuration -= Time.deltaTime * decreaseTime;
        }
        else
        {
            shakeDuration = 0f;
            transform.localPosition = originalPos;
        }
	}
    /// <summary>
    /// Static, so any script can start a shake; it replaces a running duration instead of adding to
    /// it.
    /// </summary>
    public static void TriggerCamShake(float _duration)
    {
        shakeDuration = _duration;
    }
}
