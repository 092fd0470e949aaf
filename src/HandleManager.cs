/*
 * Turns a touch that starts on this object's collider into a five-position selector. Each frame
 * Update asks CheckForTouch whether that drag is still going, then maps the finger's world x to a
 * zone one holderOffset wide, centred on 0, ±holderOffset or ±2·holderOffset. Entering a new zone
 * records it in state, slides RightScale there and tilts PapaDish through coroutines; staying in a
 * zone stretches a scale through Bubblify. Reform eases both scales back to unit size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandleManager : MonoBehaviour
{
    private Collider2D col;
    private GameManager GM;
    public bool active;
    private float y, z;
    public int state;
    public GameObject LeftScale;
    public GameObject RightScale;
    public GameObject PapaDish;
    public GameObject Dish;
    public GameObject Shocker;
    public GameObject GC;
    public Vector3 Straight;
    public Vector3 Right;
    public Vector3 ExRight;
    public Vector3 Left;
    public Vector3 ExLeft;
    public float holderOffset;

    private void Awake()
    {
        // Zone width in world units, from the aspect ratio times 9.6 divided by 3.0857; a 16:9
        // screen gives about 5.53.
        holderOffset = (float)Screen.width / Screen.height * 9.6f / 3.0857f;
    }
    //logically screen width is always 9.6 which is risky when your tabletop needs to be scaled to Screen.width!!!!!
    // Start is called before the first frame update
    void Start()
    {
        // The handle's own y and z are cached and reused for every RightScale target in Update.
        y = gameObject.transform.position.y;
        z = gameObject.transform.position.z;
        col = gameObject.GetComponent<Collider2D>();
        GM = GC.GetComponent<GameManager>();
        // These replace any inspector values: Left and ExLeft (20, 40 degrees) go with states -1
        // and -2, Right and ExRight (-20, -40) with 1 and 2.
        Straight = new Vector3(0, 0, 0);
        Left = new Vector3(0, 0, 20);
        ExLeft = new Vector3(0, 0, 40);
        Right = new Vector3(0, 0, -20);
        ExRight = new Vector3(0, 0, -40);
    }

    // Update is called once per frame
    void Update()
    {
        active = CheckForTouch();
        if (!active || !GM.playable)
            return;
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        float Xpos = worldPos.x;
        // Zone bounds sit at ±h/2 and ±3h/2; for h = 4, x = 2.5 falls in [2, 6), so state becomes
        // 1 and RightScale heads to x = 3.4.
        if (Xpos >= -(holderOffset / 2) && Xpos < holderOffset / 2)
        {
            // Only the first frame in a new zone starts the slide and tilt; later frames there
            // stretch the scales instead.
            if (state != 0)
            {
                state = 0;
                // Each target is the zone centre minus 0.6, starting from RightScale's current x.
                StartCoroutine(SetPos(new Vector3(RightScale.transform.position.x, y, z), new Vector3(0 - 0.6f, y, z)));
                StartCoroutine(OrientDish(Straight));
            }
            else
                Bubblify(0, Xpos);
        }
        else if (Xpos >= holderOffset / 2 && Xpos < (holderOffset + 2 * holderOffset) / 2)
        {
            if (state != 1)
            {
                state = 1;
                StartCoroutine(SetPos(new Vector3(RightScale.transform.position.x, y, z), new Vector3(holderOffset - 0.6f, y, z)));
                StartCoroutine(OrientDish(Right));
            }
            else
                Bubblify(holderOffset, Xpos);
        }
        else if (Xpos >= (holderOffset + 2 * holderOffset) / 2)
        {
            if (state != 2)
            {
                state = 2;
                StartCoroutine(SetPos(new Vector3(RightScale.transform.position.x, y, z), new Vector3(2 * holderOffset - 0.6f, y, z)));
                StartCoroutine(OrientDish(ExRight));
            }
            else
                Bubblify(2 * holderOffset, Xpos);
        }
        else if (Xpos >= -((holderOffset + 2 * holderOffset) / 2) && Xpos < -(holderOffset / 2))
        {
            if (state != -1)
            {
                state = -1;
                StartCoroutine(SetPos(new Vector3(RightScale.transform.position.x, y, z), new Vector3(-(holderOffset + 0.6f), y, z)));
                StartCoroutine(OrientDish(Left));
            }
            else
                Bubblify(-holderOffset, Xpos);
        }
        else if (Xpos < -((holderOffset + 2 * holderOffset) / 2))
        {
            if (state != -2)
            {
                state = -2;
                StartCoroutine(SetPos(new Vector3(RightScale.transform.position.x, y, z), new Vector3(-(2 * holderOffset + 0.6f), y, z)));
                StartCoroutine(OrientDish(ExLeft));
            }
            else
                Bubblify(-2 * holderOffset, Xpos);
        }
    }
    /// <summary>
    /// Lerps RightScale over 0.025 seconds, starting one frame in; at 60 fps the first step reaches
    /// two thirds, the next passes 0.025, so the loop ends and the position snaps to end.
    /// </summary>
    public IEnumerator SetPos(Vector3 start, Vector3 end)
    {
        for (float t = Time.deltaTime; t <= 0.025f; t += Time.deltaTime)
        {
            RightScale.transform.position = Vector3.Lerp(start, end, t / 0.025f);
            yield return null;
        }
        RightScale.transform.position = end;
        yield return null;
    }
    /// <summary>
    /// True when a touch begins over this collider, false when one begins elsewhere; afterwards it
    /// keeps the previous active value while any touch remains, so a drag stays tracked off the
    /// collider. A cancelled touch starts Reform and ends tracking.
    /// </summary>
    public bool CheckForTouch()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                if (col == Physics2D.OverlapPoint(worldPos))
                {
                    return true;
                }
                else
                    return false;
            }

        }
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                StartCoroutine(Reform());
                return false;
            }
        }
        if (Input.touchCount > 0 && active)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stretches the scale on the side the finger moved toward by a third of its distance from the
    /// zone centre and resets the other; center 4, x 4.6 makes RightScale 1.2 wide.
    /// </summary>
    public void Bubblify(float center, float Xpos)
    {
        if (Xpos >= center)
        {
            LeftScale.transform.localScale = new Vector3(1f, 1f, 1f);
            RightScale.transform.localScale = new Vector3(1f + (Xpos - center) / 3, 1f, 1f);
        }
        else
        {
            RightScale.transform.localScale = new Vector3(1f, 1f, 1f);
            LeftScale.transform.localScale = new Vector3(1f - (Xpos - center) / 3, 1f, 1f);
        }
    }

    public void CallReform()
    {
        StartCoroutine(Reform());
    }

    /// <summary>
    /// Eases both scales from their current size to (1,1,1) over 0.1 seconds, then sets it exactly.
    /// </summary>
    public IEnumerator Reform()
    {
        Vector3 ls = LeftScale.transform.localScale;
        Vector3 rs = RightScale.transform.localScale;
        for (float t = Time.deltaTime; t <= 0.1f; t += Time.deltaTime)
        {
            LeftScale.transform.localScale = Vector3.Lerp(ls, new Vector3(1F, 1f, 1f), t / 0.1f);
            RightScale.transform.localScale = Vector3.Lerp(rs, new Vector3(1f, 1f, 1f), t / 0.1f);
            yield return null;
        }
        LeftScale.transform.localScale = new Vector3(1F, 1f, 1f);
        RightScale.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Slerps PapaDish to the given Euler angles over 0.05 seconds, then sets them exactly.
    /// </summary>
    public IEnumerator OrientDish(Vector3 end)
    {
        Quaternion Start = PapaDish.transform.rotation;
        Quaternion End = Quaternion.Euler(end);
        for (float t = Time.deltaTime; t <= 0.05f; t += Time.deltaTime)
        {
            PapaDish.transform.rotation = Quaternion.Slerp(Start, End, t / 0.05f);
            yield return null;
        }
        PapaDish.transform.rotation = End;
    }
}
