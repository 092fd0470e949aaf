/*
 * Drives a Unity menu and pause UI by switching Image, Text, Toggle, SpriteRenderer and collider
 * components on and off, and by running short coroutines that fade colours and scale objects over
 * 0.1 or 0.2 seconds. The current menu view is tracked only by which Text components are enabled
 * (title, credits, exit prompt, rate prompt, pause text), and Update, Play and Rallara read those
 * flags to choose the next transition. The colours captured in Start are the targets the fades
 * return to, so Start must run before any fade. Play, Pause and Dead connect to the GameManager on
 * GameController, setting its playable and isPaused flags, and Reset brings the menu back after a
 * round.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;


public class ButtonManager : MonoBehaviour
{

    /// <summary>
    /// Its GameManager component holds the playable and isPaused flags that this class reads and
    /// writes, and it provides Restart.
    /// </summary>
    public GameObject GameController;
    public GameObject TitleText;
    public GameObject CreditsText;
    public GameObject ExitText;
    public GameObject RateText;
    public GameObject LaterButton;
    public GameObject OKButton;
    public GameObject FacebookButton;
    public GameObject TwitterButton;
    public GameObject NoButton;
    public GameObject YesButton;
    public GameObject RallaraButton;
    public GameObject PlayButton;
    /// <summary>
    /// SpeakerON and SpeakerOFF are scaled and hidden as a pair, while SpeakerButton carries the
    /// Toggle that is disabled and re-enabled along with them.
    /// </summary>
    public GameObject SpeakerON;
    public GameObject SpeakerOFF;
    public GameObject SpeakerButton;
    /// <summary>
    /// Handle needs a SpriteRenderer and a CircleCollider2D, and its world x position places the
    /// Play button while the game is paused.
    /// </summary>
    public GameObject Handle;
    public GameObject HandleRight;
    public GameObject PauseButton;
    public GameObject PauseText;
    public GameObject TimerText;
    /// <summary>
    /// Captured once in Start. CreditsColor is also reused as the full colour for the exit, pause
    /// and rate texts.
    /// </summary>
    private Color CreditsColor;
    private Color TitleColor;

    // Use this for initialization
    void Start()
    {

        TitleColor = TitleText.GetComponent<Text>().color;
        CreditsColor = CreditsText.GetComponent<Text>().color;

    }

    public IEnumerator ButtonPress(GameObject obj)
    {
        // t starts at one frame's delta, so the first frame already shows some growth. At 60 fps
        // that is about 0.0167, so each 0.1 s half lasts roughly six frames. The last line snaps
        // the scale back to 1, because the loop can exit with the scale slightly off.
        float t = Time.deltaTime;
        Vector3 startScale = new Vector3(1,1,1);
        Vector3 endScale = new Vector3(1.3f, 1.3f, 0);
        while (t <= 0.1f)
        {
            obj.transform.localScale = Vector3.Lerp(startScale, endScale, t / 0.1f);
            yield return null;
            t += Time.deltaTime;
        }
        t = Time.deltaTime;
        while (t <= 0.1f)
        {
            obj.transform.localScale = Vector3.Lerp(endScale, startScale, t / 0.1f);
            yield return null;
            t += Time.deltaTime;
        }
        obj.transform.localScale = startScale;

    }
    /// <summary>
    /// raycastTarget is switched together with visibility, so a hidden image cannot take clicks and
    /// a shown one can.
    /// </summary>
    public void EnableImage(GameObject go)
    {
        go.GetComponent<Image>().enabled = true;
        go.GetComponent<Image>().raycastTarget = true;
    }
    public void DisableImage(GameObject go)
    {
        go.GetComponent<Image>().enabled = false;
        go.GetComponent<Image>().raycastTarget = false;
    }
    public void EnableText(GameObject go)
    {

        go.GetComponent<Text>().enabled = true;
    }
    public void DisableText(GameObject go)
    {

        go.GetComponent<Text>().enabled = false;
    }
    public void EnableToggle(GameObject go)
    {

        go.GetComponent<Toggle>().enabled = true;
    }
    public void DisableToggle(GameObject go)
    {

        go.GetComponent<Toggle>().enabled = false;
    }

    /// <summary>
    /// Enabling the collider together with the sprite makes the Handle both visible and collidable
    /// again.
    /// </summary>
    public void EnableHandleComps(GameObject go)
    {
        go.GetComponent<SpriteRenderer>().enabled = true;
        go.GetComponent<CircleCollider2D>().enabled = true;
    }
    public void DisableHandleComps(GameObject go)
    {
        go.GetComponent<SpriteRenderer>().enabled = false;
        go.GetComponent<CircleCollider2D>().enabled = false;
    }

    /// <summary>
    /// Chooses by credits visibility: if the credits are hidden, FadeOutTitle shows them; if they
    /// are showing, FadeInTitle returns to the title.
    /// </summary>
    public void Rallara()
    {
        StartCoroutine(ButtonPress(RallaraButton));
        RallaraButton.GetComponent<AudioSource>().Play();
        if (!CreditsText.GetComponent<Text>().enabled)
            StartCoroutine(FadeOutTitle());
        else
            StartCoroutine(FadeInTitle());
    }
    /// <summary>
    /// Only plays the press animation on SpeakerButton; no speaker state is changed here.
    /// </summary>
    public void Speaker()
    {
        StartCoroutine(ButtonPress(SpeakerButton));
    }
    /// <summary>
    /// Fades the title out and disables it. If the exit prompt is showing, its text and its Yes and
    /// No buttons are faded out first. Then the social buttons and the credits text fade in.
    /// </summary>
    public IEnumerator FadeOutTitle()
    {

        float t = 0;
        while (t <= 0.1f)
        {

            TitleText.GetComponent<Text>().color = Color.Lerp(TitleColor, Color.clear, Mathf.Min(1, t / 0.1f));
            yield return null;
            t += Time.deltaTime;
        }
        DisableText(TitleText);
        if (ExitText.GetComponent<Text>().enabled)
        {
            t = 0;
            while (t <= 0.1f)
            {

                ExitText.GetComponent<Text>().color = Color.Lerp(CreditsColor, Color.clear, Mathf.Min(1, t / 0.1f));
                yield return null;
                t += Time.deltaTime;
            }
            DisableText(ExitText);
            // The 0.1 s wait matches the cross-fade length, so the images disappear only after
            // they have faded rather than vanishing at once.
            NoButton.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
            YesButton.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
            yield return new WaitForSeconds(0.1f);

            DisableImage(NoButton);
            DisableImage(YesButton);
        }

        EnableImage(FacebookButton);
        // Alpha is set to 0 first, so the cross fade starts from invisible whatever alpha the
        // renderer kept from before.
        FacebookButton.GetComponent<Image>().canvasRenderer.SetAlpha(0);
        FacebookButton.GetComponent<Image>().CrossFadeAlpha(1, 0.1f, true);
        EnableImage(TwitterButton);
        TwitterButton.GetComponent<Image>().canvasRenderer.SetAlpha(0);
        TwitterButton.GetComponent<Image>().CrossFadeAlpha(1, 0.1f, true);

        EnableText(CreditsText);
        t = 0;
        while (t <= 0.1f)
        {

            CreditsText.GetComponent<Text>().color = Color.Lerp(Color.clear, CreditsColor, Mathf.Min(1, t / 0.1f));
            yield return null;
            t += Time.deltaTime;
        }
        // Snaps to the exact colour, because the loop can end with t just under 0.1.
        CreditsText.GetComponent<Text>().color = CreditsColor;

    }

    /// <summary>
    /// Reverses FadeOutTitle: credits and the social buttons are faded out only if the credits are
    /// showing, and then the title always fades back in. When the credits are hidden, only the
    /// title fade runs.
    /// </summary>
    public IEnumerator FadeInTitle()
    {

        if (CreditsText.GetComponent<Text>().enabled)
        {
            float t = 0;
            while (t <= 0.1f)
            {

                CreditsText.GetComponent<Text>().color = Color.Lerp(CreditsColor, Color.clear, Mathf.Min(1, t / 0.1f));
                yield return null;
                t += Time.deltaTime;
            }
            DisableText(CreditsText);
            FacebookButton.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
            TwitterButton.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
            yield return new WaitForSeconds(0.1f);

            DisableImage(FacebookButton);
            DisableImage(TwitterButton);
        }
        EnableText(TitleText);

        float g = 0;
        while (g <= 0.1f)
        {

            TitleText.GetComponent<Text>().color = Color.Lerp(Color.clear, TitleColor, g / 0.1f);
            yield return null;
            g += Time.deltaTime;
        }
        TitleText.GetComponent<Text>().color = TitleColor;
    }

    /// <summary>
    /// Plays the press animation and opens the Twitter page through Application.OpenURL.
    /// </summary>
    public void Twitter()
    {
        StartCoroutine(ButtonPress(TwitterButton));
        Application.OpenURL("https://twitter.com/RallaraGames");
    }

    public void Facebook()
    {
        StartCoroutine(ButtonPress(FacebookButton));
        Application.OpenURL("https://facebook.com/rallara");
    }

    /// <summary>
    /// Escape, which Unity also reports for the Android back key, steps back one level. A paused
    /// game resumes through Play, credits return to the title, the title opens the exit prompt, and
    /// the exit prompt returns to the title. Only the first matching branch runs on each press.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameController.GetComponent<GameManager>().isPaused)
                Play();
            else if (CreditsText.GetComponent<Text>().enabled == true)
                StartCoroutine(FadeInTitle());
            else if (TitleText.GetComponent<Text>().enabled == true)
                StartCoroutine(ExitGame());
            else if (ExitText.GetComponent<Text>().enabled == true)
                StartCoroutine(NoExit());
        }
    }

    /// <summary>
    /// Application.Quit has no effect in the editor.
    /// </summary>
    public void Quit()
    {
        StartCoroutine(ButtonPress(YesButton));
        Application.Quit();

    }

    /// <summary>
    /// Plays the sound and the press animation, then NoExit takes the menu from the exit prompt
    /// back to the title.
    /// </summary>
    public void ExitNo()
    {
        NoButton.GetComponent<AudioSource>().Play();
        StartCoroutine(ButtonPress(NoButton));
        StartCoroutine(NoExit());
    }

    /// <summary>
    /// Shows the exit prompt. The title fades out, the Yes and No images fade in from alpha 0, and
    /// ExitText fades in to CreditsColor.
    /// </summary>
    public IEnumerator ExitGame()
    {
        float t = 0;
        while (t <= 0.1f)
        {

            TitleText.GetComponent<Text>().color = Color.Lerp(TitleColor, Color.clear, Mathf.Min(1, t / 0.1f));
            yield return null;
            t += Time.deltaTime;
        }
        DisableText(TitleText);

        EnableImage(NoButton);
        NoButton.GetComponent<Image>().canvasRenderer.SetAlpha(0);
        NoButton.GetComponent<Image>().CrossFadeAlpha(1, 0.1f, true);
        EnableImage(YesButton);
        YesButton.GetComponent<Image>().canvasRenderer.SetAlpha(0);
        YesButton.GetComponent<Image>().CrossFadeAlpha(1, 0.1f, true);

        EnableText(ExitText);
        t = 0;
        while (t <= 0.1f)
        {

            ExitText.GetComponent<Text>().color = Color.Lerp(Color.clear, CreditsColor, Mathf.Min(1, t / 0.1f));
            yield return null;
            t += Time.deltaTime;
        }
        ExitText.GetComponent<Text>().color = CreditsColor;
    }

    /// <summary>
    /// Undoes ExitGame. The prompt text and buttons fade out, and after the 0.1 s wait the title
    /// fades back in.
    /// </summary>
    public IEnumerator NoExit()
    {
        float t = 0;
        while (t <= 0.1f)
        {

            ExitText.GetComponent<Text>().color = Color.Lerp(CreditsColor, Color.clear, Mathf.Min(1, t / 0.1f));
            yield return null;
            t += Time.deltaTime;
        }
        DisableText(ExitText);
        NoButton.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
        YesButton.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
        yield return new WaitForSeconds(0.1f);

        DisableImage(NoButton);
        DisableImage(YesButton);
        EnableText(TitleText);
        t = 0;
        while (t <= 0.1f)
        {

            TitleText.GetComponent<Text>().color = Color.Lerp(Color.clear, TitleColor, Mathf.Min(1, t / 0.1f));
            yield return null;
            t += Time.deltaTime;
        }
        TitleText.GetComponent<Text>().color = TitleColor;
    }

    /// <summary>
    /// Starts or resumes a round. Whichever of the exit prompt, credits or title is showing is
    /// faded out; these are checked in that order and only one is handled. Restart runs only when
    /// playable is false. The Handle is then made visible and collidable, the menu buttons shrink
    /// away, and both GameManager flags are set.
    /// </summary>
    public void Play()
    {
        StartCoroutine(ButtonPress(PlayButton));

        PlayButton.GetComponent<AudioSource>().Play();

        if (ExitText.GetComponent<Text>().enabled)
            StartCoroutine(FadeExit());
        else if (CreditsText.GetComponent<Text>().enabled == true)
            StartCoroutine(FadeCredits());
        else if (TitleText.GetComponent<Text>().enabled == true)
            StartCoroutine(TitleFadeOut());

        if (!GameController.GetComponent<GameManager>().playable)
        {

            GameController.GetComponent<GameManager>().Restart();
        }
        EnableHandleComps(Handle);

        StartCoroutine(UIFadeOut());
        GameController.GetComponent<GameManager>().playable = true;
        GameController.GetComponent<GameManager>().isPaused = false;
        // PlayerPrefs.GetInt returns 0 for a missing key, so with no "tut" entry the pause button
        // appears at once. Otherwise it stays hidden until ShowPauseAfterTut is called.
        if (PlayerPrefs.GetInt("tut") == 0)
        {
            EnableImage(PauseButton);
            StartCoroutine(ShowPause());
        }
    }

    /// <summary>
    /// Shows the pause button the same way Play does when "tut" is 0.
    /// </summary>
    public void ShowPauseAfterTut()
    {

        EnableImage(PauseButton);
        StartCoroutine(ShowPause());
    }

    /// <summary>
    /// Matches the first half of NoExit but does not bring the title back, because Play is leaving
    /// the menu.
    /// </summary>
    public IEnumerator FadeExit()
    {

        for (float t = 0; t <= 0.1f; t += Time.deltaTime)
        {

            ExitText.GetComponent<Text>().color = Color.Lerp(CreditsColor, Color.clear, Mathf.Min(1, t / 0.1f));
            yield return null;
        }
        DisableText(ExitText);
        NoButton.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
        YesButton.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
        yield return new WaitForSeconds(0.1f);
        DisableImage(NoButton);
        DisableImage(YesButton);
    }

    public IEnumerator FadeCredits()
    {

        for (float t = 0; t <= 0.1f; t += Time.deltaTime)
        {

            CreditsText.GetComponent<Text>().color = Color.Lerp(CreditsColor, Color.clear, Mathf.Min(1, t / 0.1f));
            yield return null;
        }
        DisableText(CreditsText);
       FacebookButton.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
       TwitterButton.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
       yield return new WaitForSeconds(0.1f);
      
       DisableImage(FacebookButton);
       DisableImage(TwitterButton);
    }

    public IEnumerator TitleFadeOut()
    {
        for (float t = 0; t <= 0.1f; t += Time.deltaTime)
        {

            TitleText.GetComponent<Text>().color = Color.Lerp(TitleColor, Color.clear, Mathf.Min(1, t / 0.1f));
            yield return null;
        }
        DisableText(TitleText);
    }

    /// <summary>
    /// raycastTarget is turned off at once, so the Play button cannot be pressed again during the
    /// delay. The 0.2 s wait equals the two 0.1 s halves of ButtonPress, so the press animation
    /// finishes before the buttons shrink from 1 to 0 over 0.2 s and are disabled.
    /// </summary>
    public IEnumerator UIFadeOut()
    {
        PlayButton.GetComponent<Image>().raycastTarget = false;
        yield return new WaitForSeconds(0.2f);
        for (float t = Time.deltaTime; t <= 0.2f; t += Time.deltaTime)
        {

            RallaraButton.transform.localScale = Vector3.Lerp(new Vector3(1, 1, 1), new Vector3(0, 0, 0), t / 0.2f);
            SpeakerON.transform.localScale = Vector3.Lerp(new Vector3(1, 1, 1), new Vector3(0, 0, 0), t / 0.2f);
            SpeakerOFF.transform.localScale = Vector3.Lerp(new Vector3(1, 1, 1), new Vector3(0, 0, 0), t / 0.2f);
            PlayButton.transform.localScale = Vector3.Lerp(new Vector3(1, 1, 1), new Vector3(0, 0, 0), t / 0.2f);
            yield return null;

        }
        DisableImage(RallaraButton);
        DisableImage(SpeakerON);
        DisableImage(SpeakerOFF);
        // The speaker control is a Toggle rather than an Image, so it is disabled through its
        // Toggle component.
        DisableToggle(SpeakerButton);
        DisableImage(PlayButton);
    }

    /// <summary>
    /// Shrinks the pause button, brings back the Play button as the resume control, and sets
    /// isPaused. Escape or the Play button then resumes through Play.
    /// </summary>
    public void Pause()
    {

        StartCoroutine(ScalePause());
        StartCoroutine(UIFadeIn());
        GameController.GetComponent<GameManager>().isPaused = true;
    }

    /// <summary>
    /// Fades out the PauseText that UIFadeIn left visible, then grows the pause button over 0.2 s.
    /// z stays 1 at both ends, so only x and y animate.
    /// </summary>
    public IEnumerator ShowPause()
    {
        Vector3 startScale = new Vector3(0, 0, 1);
        Vector3 endScale = new Vector3(1, 1, 1);
        for (float t = 0; t <= 0.1f; t += Time.deltaTime)
        {

            PauseText.GetComponent<Text>().color = Color.Lerp(CreditsColor, Color.clear, Mathf.Min(1, t / 0.1f));
            yield return null;
        }
        DisableText(PauseText);
        for (float t = Time.deltaTime; t <= 0.2f; t += Time.deltaTime)
        {
            PauseButton.transform.localScale = Vector3.Lerp(startScale, endScale, t / 0.2f);
            yield return null;

        }
        PauseButton.transform.localScale = endScale;
    }

    /// <summary>
    /// Shrinks the pause button's x and y to 0 over 0.1 s. HidePause also uses this.
    /// </summary>
    public IEnumerator ScalePause()
    {
        Vector3 startScale = new Vector3(1, 1, 1);
        Vector3 endScale = new Vector3(0, 0, 1);
        for (float t = Time.deltaTime; t <= 0.1f; t += Time.deltaTime)
        {
            PauseButton.transform.localScale = Vector3.Lerp(startScale, endScale, t / 0.1f);
            yield return null;

        }
        PauseButton.transform.localScale = endScale;
    }

    /// <summary>
    /// The Play button's anchored x follows the Handle's world x times 100. For example, a Handle
    /// at x 1.5 places it at (150, -790). The button then grows in over 0.2 s and PauseText fades
    /// in.
    /// </summary>
    public IEnumerator UIFadeIn()
    {
        EnableImage(PlayButton);
        PlayButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(Handle.transform.position.x * 100, -790);
        for (float t = Time.deltaTime; t <= 0.2f; t += Time.deltaTime)
        {

            PlayButton.transform.localScale = Vector3.Lerp(new Vector3(0, 0, 0), new Vector3(1, 1, 1), t / 0.2f);
            yield return null;

        }
        PlayButton.transform.localScale = new Vector3(1, 1, 1);
        EnableText(PauseText);
        for (float t = 0; t <= 0.1f; t += Time.deltaTime)
        {

            PauseText.GetComponent<Text>().color = Color.Lerp(Color.clear, CreditsColor, Mathf.Min(1, t / 0.1f));
            yield return null;
        }
        PauseText.GetComponent<Text>().color = CreditsColor;
    }

    public void RateGame()
    {
        StartCoroutine(ShowRateUI());
    }

    /// <summary>
    /// The text fades in fully before the Later and OK buttons start their 0.1 s cross fade from
    /// alpha 0.
    /// </summary>
    public IEnumerator ShowRateUI()
    {
        EnableText(RateText);
        for (float t = 0; t <= 0.1f; t += Time.deltaTime)
        {
            RateText.GetComponent<Text>().color = Color.Lerp(Color.clear, CreditsColor, Mathf.Min(1, t / 0.1f));
            yield return null;
        }
        RateText.GetComponent<Text>().color = CreditsColor;
        EnableImage(LaterButton);
        LaterButton.GetComponent<Image>().canvasRenderer.SetAlpha(0);
        LaterButton.GetComponent<Image>().CrossFadeAlpha(1, 0.1f, true);
        EnableImage(OKButton);
        OKButton.GetComponent<Image>().canvasRenderer.SetAlpha(0);
        OKButton.GetComponent<Image>().CrossFadeAlpha(1, 0.1f, true);
    }

    /// <summary>
    /// Writes 0 to "rate" and "rater". Dead shows this prompt only when "rater" is 2, so the prompt
    /// stops appearing unless the key is set to 2 again. The prompt is hidden at once without a
    /// fade, a store page is opened, and the menu returns as after a round.
    /// </summary>
    public void RateOK()
    {
        PlayerPrefs.SetInt("rate", 0);
        PlayerPrefs.SetInt("rater", 0);
        Application.OpenURL("market://details?id=com.rallara.Bumbari");
        DisableText(RateText);
        DisableImage(LaterButton);
        DisableImage(OKButton);
        StartCoroutine(Reset());
        StartCoroutine(FadeInTitle());
        
    }

    /// <summary>
    /// Stores the same preference values as RateOK, but fades the prompt out through Later instead
    /// of opening a page.
    /// </summary>
    public void RateLater()
    {
        PlayerPrefs.SetInt("rate", 0);
        PlayerPrefs.SetInt("rater", 0);
        LaterButton.GetComponent<AudioSource>().Play();
        StartCoroutine(Later());
    }

    /// <summary>
    /// After the prompt and its buttons have faded out, runs Reset and FadeInTitle, the same ending
    /// Dead uses.
    /// </summary>
    public IEnumerator Later()
    {
        for (float t = 0; t <= 0.1f; t += Time.deltaTime)
        {
            RateText.GetComponent<Text>().color = Color.Lerp(CreditsColor, Color.clear, Mathf.Min(1, t / 0.1f));
            yield return null;
        }
        DisableText(RateText);
        LaterButton.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
        OKButton.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
        yield return new WaitForSeconds(0.1f);
        DisableImage(LaterButton);
        DisableImage(OKButton);
        StartCoroutine(Reset());
        StartCoroutine(FadeInTitle());
    }

    public void HidePause()
    {

        StartCoroutine(ScalePause());
    }

    /// <summary>
    /// Entry point at the end of a round. When "rater" is 2, the rate prompt is shown and the reset
    /// is deferred until OK or Later runs it. Any other value, including a missing key read as 0,
    /// resets the play area at once and fades the title in.
    /// </summary>
    public void Dead()
    {
        if(PlayerPrefs.GetInt("rater") != 0)
        {
            if (PlayerPrefs.GetInt("rater") == 2)
            {
                RateGame();
                return;
            }
        }
  
        
      
        StartCoroutine(Reset());
        StartCoroutine(FadeInTitle());
    }
    /// <summary>
    /// Shrinks the Handle to 0 over 0.2 s and moves HandleRight to x -0.6, keeping its y and z. It
    /// then re-enables the menu controls and grows them from 0 to 1 over 0.2 s, snapping each to
    /// exactly 1 at the end.
    /// </summary>
    public IEnumerator Reset()
    {
        Vector3 startScale = new Vector3(1, 1, 1);
        Vector3 endScale = new Vector3(0, 0, 0);
        for (float t = Time.deltaTime; t <= 0.2f; t += Time.deltaTime)
        {
            Handle.transform.localScale = Vector3.Lerp(startScale, endScale, t / 0.2f);

            yield return null;

        }
        Handle.transform.localScale = endScale;
        HandleRight.transform.position = new Vector3(-0.6f, HandleRight.transform.position.y, HandleRight.transform.position.z);
        // Undoes the Handle-based x position that UIFadeIn set while paused.
        PlayButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -790);

        EnableImage(PlayButton);
        EnableImage(RallaraButton);
        EnableToggle(SpeakerButton);
        EnableImage(SpeakerOFF);
        EnableImage(SpeakerON);
        for (float t = Time.deltaTime; t <= 0.2f; t += Time.deltaTime)
        {

            RallaraButton.transform.localScale = Vector3.Lerp(new Vector3(0, 0, 0), new Vector3(1, 1, 1), t / 0.2f);
            SpeakerON.transform.localScale = Vector3.Lerp(new Vector3(0, 0, 0), new Vector3(1, 1, 1), t / 0.2f);
            SpeakerOFF.transform.localScale = Vector3.Lerp(new Vector3(0, 0, 0), new Vector3(1, 1, 1), t / 0.2f);
            PlayButton.transform.localScale = Vector3.Lerp(new Vector3(0, 0, 0), new Vector3(1, 1, 1), t / 0.2f);

            yield return null;

        }
        PlayButton.transform.localScale = new Vector3(1, 1, 1);
        RallaraButton.transform.localScale = new Vector3(1, 1, 1);
        SpeakerON.transform.localScale = new Vector3(1, 1, 1);
        SpeakerOFF.transform.localScale = new Vector3(1, 1, 1);

        // HandleRight is set to x -0.6 again after the grow frames, and the Handle returns to full
        // scale only once the menu controls are back.
        HandleRight.transform.position = new Vector3(-0.6f, HandleRight.transform.position.y, HandleRight.transform.position.z);
        Handle.transform.localScale = new Vector3(1, 1, 1);
    }
}
