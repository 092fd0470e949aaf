/*
 * Plays an opening fade sequence for the menu and the board. Start records the holder and handle
 * colours and hides them by making them clear. Fade then waits 1.2s and brings in the speaker
 * images, Rallara and Play one after another using canvas alpha cross-fades. It then lerps the
 * holders back to colour and finally restores the handle. The four public helpers switch a Toggle
 * or Image on or off.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FadeIN : MonoBehaviour 
{
	public GameObject Rallara;
	public GameObject Play;
	public GameObject SpeakerON;
	public GameObject SpeakerOFF;
	public GameObject SpeakerButton;
	public GameObject[] Holders;
	public GameObject Holder;
	public GameObject Handle;
	public Color HolderColor;
	public Color HandleColor;

	public void EnableToggle(GameObject go)
	{
		go.GetComponent<Toggle>().enabled = true;
	}

	public void DisableToggle(GameObject go)
	{
		go.GetComponent<Toggle>().enabled = false;
	}

	public void EnableImage(GameObject go)
	{
		go.GetComponent<Image>().enabled = true;
	}

	public void DisableImage(GameObject go)
	{
		go.GetComponent<Image>().enabled = false;
	}
	
	void Start () 
	{
		Holder.SetActive(true);
		HolderColor = Holders[0].GetComponent<SpriteRenderer>().color;
		HandleColor = Handle.GetComponent<SpriteRenderer>().color;
		// Holders needs at least five entries; all five are cleared here and all later fade to the
		// single colour read from Holders[0].
		for(int i = 0; i < 5; i++)
		{
			Holders[i].GetComponent<SpriteRenderer>().color = Color.clear;
		}
		Handle.GetComponent<SpriteRenderer>().color = Color.clear;
		StartCoroutine(Fade());
	}

	IEnumerator Fade()
	{
		yield return new WaitForSeconds(1.2f);

		EnableToggle(SpeakerButton);
		EnableImage(SpeakerOFF);
		// Alpha is forced to 0 first so the 0.5s CrossFadeAlpha has a visible start; the true
		// argument makes it run on unscaled time.
		SpeakerOFF.GetComponent<Image>().canvasRenderer.SetAlpha(0);
		SpeakerOFF.GetComponent<Image>().CrossFadeAlpha(1, 0.5f, true);

		EnableImage(SpeakerON);
		SpeakerON.GetComponent<Image>().canvasRenderer.SetAlpha(0);
		SpeakerON.GetComponent<Image>().CrossFadeAlpha(1, 0.5f, true);
		yield return new WaitForSeconds(0.05f);

		EnableImage(Rallara);
		Rallara.GetComponent<Image>().canvasRenderer.SetAlpha(0);
		Rallara.GetComponent<Image>().CrossFadeAlpha(1, 0.5f, true);
		yield return new WaitForSeconds(0.05f);

		EnableImage(Play);
		Play.GetComponent<Image>().canvasRenderer.SetAlpha(0);
		Play.GetComponent<Image>().CrossFadeAlpha(1, 0.5f, true);
		yield return new WaitForSeconds(0.35f);

		for (float t = 0f; t <= 0.2f; t += Time.deltaTime)
		{
			for (int i = 0; i < 5; i++)
			{
				Holders[i].GetComponent<SpriteRenderer>().color = Color.Lerp(Color.clear, HolderColor, t / 0.2f);
			}
			yield return null;
		}
		for (int x = 0; x < 5; x++)
		{
			Holders[x].GetComponent<SpriteRenderer>().color = HolderColor;
		}
		// The handle gets no fade; it reappears at its saved colour only once the holders are
		// done.
		Handle.GetComponent<SpriteRenderer>().color = HandleColor;
	}
}
