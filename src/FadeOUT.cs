/*
 * Waits 0.2s after start, fades this object's Image to transparent over 0.5s in unscaled time,
 * then deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FadeOUT : MonoBehaviour 
{
	void Start () 
	{
		StartCoroutine(Fade());
	}

	IEnumerator Fade()
	{
		yield return new WaitForSeconds(0.2f);
		gameObject.GetComponent<Image>().CrossFadeAlpha(0, 0.5f, true);
		yield return new WaitForSeconds(0.5f);
		gameObject.SetActive(false);
	}
}
