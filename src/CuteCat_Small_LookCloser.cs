/*
 * Moves this object smoothly toward a target after a random start delay, facing the target while
 * it waits. In linked mode the target is the tracked CutewCatCutawayRef's chasing position.
 * Otherwise the targets are targetPos and the optional otherTargetPos.
 */
using UnityEngine;

public class CuteCat_Small_LookCloser : MonoBehaviour
{
	public Transform targetPos;
	public float speed;
	public Transform otherTargetPos;
    public bool linkedToCuteCatCutaway = false;
    public CutewCatCutawayRef cuteCatToTrack;
	private float delay;

	private Vector3 lastPos;

	void Start()
	{
        // The float overload of Random.Range includes both ends, so the wait lasts between 0.1 and
        // 0.5 seconds of scaled time.
        delay = Random.Range (0.1f, 0.5f);
	}
	void Update()
	{
        Vector3 localTargetPos;
        Vector3 localOtherTargetPos;
        if (linkedToCuteCatCutaway)
        {
            localTargetPos = cuteCatToTrack.posWhenChasing.position;
            localOtherTargetPos = cuteCatToTrack.posWhenIdle.position;
        }
        else
        {
            // otherTargetPos is optional; without it the object heads for targetPos alone.
            localTargetPos = targetPos.position;
            localOtherTargetPos = otherTargetPos != null ? otherTargetPos.position : localTargetPos;
        }


		if (delay <= 0) {
            if (linkedToCuteCatCutaway)
            {
                // Lerp with Time.deltaTime * speed closes a fixed fraction of the remaining gap
                // each frame, so the object slows as it nears the target. With speed 5 at 60 fps,
                // about 8% of the gap closes per frame.
                transform.position = Vector3.Lerp(transform.position, localTargetPos, Time.deltaTime * speed);
            }
            else
            {

                transform.position = Vector3.Lerp(transform.position, localTargetPos, Time.deltaTime * speed);

                lastPos = targetPos.position;
                if (otherTargetPos != null)
                {

                    // This second pull runs in the same frame as the first with the same factor,
                    // so the object settles between the two targets. It ends slightly nearer
                    // otherTargetPos: the rest point is ((1-t)·target + other)/(2-t) for step t.
                    transform.position = Vector3.Lerp(transform.position, localOtherTargetPos, Time.deltaTime * speed);

                    lastPos = otherTargetPos.position;
                }
            }
		} else {
			delay -= Time.deltaTime;
			// During the first delay the object faces the target it will move towards.
			lastPos = localTargetPos;
			transform.LookAt (lastPos);
		}

	}
}
