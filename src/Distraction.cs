/*
 * Every ten seconds of frame time, picks one of three distractions at random: a bird particle
 * burst on the left, one on the right, or a coroutine that walks Bob along a quadratic Bezier
 * curve. Partway through the walk, a second coroutine tilts his head, holds it, then tilts it
 * back. isBobActive is set when a walk starts and cleared when it ends.
 */
using System.Collections;
using UnityEngine;

public class Distraction : MonoBehaviour {

    public GameObject BirdsLeft;
    public GameObject BirdsRight;
    public GameObject Bob;
    public GameObject BobHead;
    /// <summary>
    /// Needs at least three entries: cp[0] and cp[2] are the curve's ends and cp[1] is its control
    /// point.
    /// </summary>
    public Transform[] cp;
    private float t;
    private Vector2 BobPos;
    private bool isLooking;
    public bool isBobActive;
    public float speed = 1f;

    void Update() {
        t += Time.deltaTime;
        if (t >= 10) {
            t = 0;
            Distract();
        }
    }

    public void Distract() {
        // The integer Random.Range excludes its upper bound, so the result is 1, 2 or 3.
        int RandomInt = Random.Range(1, 4);
        if (RandomInt == 1) {
            BirdsLeft.GetComponent<ParticleSystem>().Play();
        }
        else if (RandomInt == 2) {
            BirdsRight.GetComponent<ParticleSystem>().Play();
        }
        else {
            StartCoroutine(CallBob());
            isBobActive = true;
        }
    }

    public IEnumerator CallBob() {
        int RandomInt = Random.Range(0, 2);
        isLooking = false;
        speed = 1f;
        if (RandomInt == 0) {
            BobHead.GetComponent<SpriteRenderer>().flipX = true;
            // The curve parameter is u = t/7, so at speed 1 the walk takes about seven seconds. At
            // t = 3.5, u = 0.5 and Bob sits at 0.25·cp[0] + 0.5·cp[1] + 0.25·cp[2]. BobPos is a
            // Vector2, so z is dropped.
            for (float t = 0; t <= 7; t += Time.deltaTime * speed) {
                BobPos = Mathf.Pow(1 - t / 7, 2f) * cp[0].position + 2f * (1 - t / 7) * (t / 7) * cp[1].position + Mathf.Pow(t / 7, 2) * cp[2].position;
                if (t / 7 >= 0.2f && !isLooking)
                {
                    isLooking = true;
                    StartCoroutine(LookAtDish());
                }
                Bob.transform.position = BobPos;
                yield return null;
            }
        }
        else {
            BobHead.GetComponent<SpriteRenderer>().flipX = false;
            // Walks from cp[2] back to cp[0]. Here u ≤ 0.8 likewise means a fifth of the path has
            // been covered.
            for (float t = 7; t >= 0; t -= Time.deltaTime * speed) {
                BobPos = Mathf.Pow(1 - t / 7, 2f) * cp[0].position + 2f * (1 - t / 7) * (t / 7) * cp[1].position + Mathf.Pow(t / 7, 2) * cp[2].position;
                if (t / 7 <= 0.8f && !isLooking)
                {
                    isLooking = true;
                    StartCoroutine(LookAtDish());
                }
                Bob.transform.position = BobPos;
                yield return null;
            }
        }
        isBobActive = false;
    }

    public IEnumerator LookAtDish()
    {
        Vector3 Start = new Vector3(0f, 0f, 0f);
        Vector3 End;
        // The tilt direction follows the sprite flip: +45° about z when flipped, −45° otherwise.
        if (BobHead.GetComponent<SpriteRenderer>().flipX) {
            End = new Vector3(0f, 0f, 45f);
        }
        else {
            End = new Vector3(0f, 0f, -45f);
        }
        for (float t = Time.deltaTime; t <= 0.25f; t += Time.deltaTime)
        {
            BobHead.transform.rotation = Quaternion.Slerp(Quaternion.Euler(Start), Quaternion.Euler(End), t / 0.25f);
            yield return null;
        }
        yield return new WaitForSeconds(0.7f);
        // The loop can stop with t/0.25 below 1, so the rotation is snapped exactly to End here,
        // and to Start at the end.
        BobHead.transform.rotation = Quaternion.Euler(End);
        for (float t = Time.deltaTime; t <= 0.25f; t += Time.deltaTime)
        {
            BobHead.transform.rotation = Quaternion.Slerp(Quaternion.Euler(End), Quaternion.Euler(Start), t / 0.25f);
            yield return null;
        }
        BobHead.transform.rotation = Quaternion.Euler(Start);
    }
}
