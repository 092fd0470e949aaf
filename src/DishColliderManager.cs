/*
 * Runs a dish's collision response and its animations. A 2D trigger contact from anything other
 * than objects named Stand or Handle either counts as a catch or ends the run. A catch is a
 * collider whose name equals type: it adds to the score and plays the bounce, blink, sound and
 * particles. Any other contact calls CallFromStand, which stops play, counts toward ads, saves a
 * new best score and runs the fence squeeze and the break-and-flip animation. The isTriggered
 * latch is shared by these paths, so only one contact is handled until Impact or DestroyDish
 * clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DishColliderManager : MonoBehaviour 
{
	/// <summary>
	/// Name a colliding object must carry to count as a catch; any other name except Stand and
	/// Handle ends the run.
	/// </summary>
	public string type;
	private Camera MC;
	public GameObject GC;
	public GameObject PapaDish;
	public GameObject Dish;
	public GameObject[] BrokenDishes;
	public GameObject Shocker;
	public GameObject Handle;
	public GameObject Distractor;
	public GameObject Blinker;
	public GameObject Fence;
	public GameObject LeftCracker;
	public GameObject RightCracker;
	public GameObject NewScoreText;
	public int x;
	/// <summary>
	/// Set on the first counted contact and cleared only at the end of Impact or DestroyDish, so
	/// contacts during those animations are ignored.
	/// </summary>
	bool isTriggered;
	public Color col;
	
	void Start () 
	{
		MC = Camera.main;
	}
	
	void OnTriggerEnter2D (Collider2D collision)
	{
		if(!isTriggered && collision.gameObject.name != "Stand" && collision.gameObject.name != "Handle")
		{
			isTriggered = true;
			if(collision.gameObject.name == type)
			{
				GC.GetComponent<GameManager>().UpdateScore();
				StartCoroutine(Impact());
				StartCoroutine(Blink());
				gameObject.GetComponent<AudioSource>().Play();
				gameObject.GetComponent<ParticleSystem>().Play();
			}
			else
			{
				CallFromStand();
			}
		}
	}

	public void CallFromStand ()
	{
		GameObject.Find("ButtonController").GetComponent<ButtonManager>().HidePause();
		GC.GetComponent<GameManager>().playable = false;
		GC.GetComponent<GameManager>().ManageAds();
		if(Distractor.GetComponent<Distraction>().isBobActive)
		{
			Distractor.GetComponent<Distraction>().speed = 7f;
		}
		Handle.GetComponent<HandleManager>().CallReform();
		Dish.GetComponent<AudioSource>().Play();

		// The best score is kept as a string, seeded with "0" by GameManager.Start, and parsed
		// here; the new value saved is the ScoreText label, not counter itself.
		if(GC.GetComponent<GameManager>().counter > int.Parse(PlayerPrefs.GetString("score")))
		{
			PlayerPrefs.SetString("score", GameObject.Find("ScoreText").GetComponent<Text>().text);
			StartCoroutine(Celebrate());
		}

		// rater rises only when the launch count stored in rate is nonzero and even, for example
		// on the second or fourth launch.
		if(PlayerPrefs.GetInt("rate") != 0 && PlayerPrefs.GetInt("rate") % 2 == 0)
		{
			PlayerPrefs.SetInt("rater", PlayerPrefs.GetInt("rater") + 1);
		}

		StartCoroutine(SqueezeFence());
		StartCoroutine(DestroyDish());
	}

	public IEnumerator Zoom()
	{
		// Zooms the camera from 9.6 to 9 in 0.1s with square-root easing, then back with squared
		// easing; at t = 0.025 the first phase gives 0.5 of the way, size 9.3.
		float t = Time.deltaTime;
		while(t < 0.1f)
		{
			MC.orthographicSize = Mathf.Lerp(9.6f, 9f, Mathf.Pow(t / 0.1f, 0.5f));
			yield return null;
			t += Time.deltaTime;
		}
		t = Time.deltaTime;
		while(t < 0.1f)
		{
			MC.orthographicSize = Mathf.Lerp(9f, 9.6f, Mathf.Pow(t / 0.1f, 2f));
			yield return null;
			t += Time.deltaTime;
		}
		MC.orthographicSize = 9.6f;
	}

	public IEnumerator SqueezeFence()
	{
		// The starting scale is captured so the fence returns exactly to it after two 0.1s phases
		// toward 1.44 and back.
		Vector3 start = Fence.transform.localScale;
		Vector3 end = new Vector3(1.44f, 1.44f, 1);
		float t = Time.deltaTime;
		while(t <= 0.1f)
		{
			Fence.transform.localScale = Vector3.Lerp(start, end, Mathf.Pow(t / 0.1f, 0.5f));
			yield return null;
			t += Time.deltaTime;
		}
		t = Time.deltaTime;
		while(t <= 0.1f)
		{
			Fence.transform.localScale = Vector3.Lerp(end, start, Mathf.Pow(t / 0.1f, 2f));
			yield return null;
			t += Time.deltaTime;
		}

		Fence.transform.localScale = start;
	}

	public IEnumerator DestroyDish()
	{
		// Integer Random.Range excludes the upper bound, so x is 0, 1 or 2 and BrokenDishes needs
		// at least three entries; x is kept to hide the same piece later.
		x = Random.Range(0, 3);
		BrokenDishes[x].SetActive(true);
		Dish.GetComponent<ParticleSystem>().Play();
		Dish.GetComponent<SpriteRenderer>().enabled = false;

		yield return new WaitForSeconds(1f);

		int xAngle = 0;
		float Start = PapaDish.transform.rotation.eulerAngles.z;
		// Maps the Euler z from 0..360 into -180..180 so the lerp toward -180 starts from a
		// comparable value; 270 becomes -90.
		Start = Start > 180? Start - 360: Start;
		float t = Time.deltaTime;
		while(t <= 0.5f)
		{
			PapaDish.transform.rotation = Quaternion.Euler(xAngle, 0, Mathf.Lerp(Start, -180f, Mathf.Pow(t / 0.5f, 2f)));
			yield return null;
			t += Time.deltaTime;
		}
		BrokenDishes[x].SetActive(false);
		Dish.GetComponent<SpriteRenderer>().enabled = true;
		// A z of -180 and 180 give the same pose, so the second phase continues from where the
		// first stopped; the double SmoothStep eases both ends more strongly.
		t = Time.deltaTime;
		while(t <= 0.5f)
		{
			PapaDish.transform.rotation = Quaternion.Euler(xAngle, 0, Mathf.Lerp(180f, 0, Mathf.SmoothStep(0,1,Mathf.SmoothStep(0,1,t / 0.5f))));
			yield return null;
			t += Time.deltaTime;
		}
		PapaDish.transform.rotation = Quaternion.Euler(xAngle, 0, 0);
		// The death screen and the latch release come only after the full flip, so no new contact
		// is handled while the dish turns.
		GameObject.Find("ButtonController").GetComponent<ButtonManager>().Dead();
		isTriggered = false;
	}

	public IEnumerator Impact()
	{
		// Fixed values, so the dish always settles at local y 2.4 after dipping to 2.15 while the
		// shocker flattens to 0.82 height and recovers.
		Vector3 DishYStart = new Vector3(0, 2.4f, 0);
		Vector3 DishYEnd = new Vector3(0, 2.15f, 0);

		Vector3 ShockerYScaleStart = new Vector3(1, 1, 1);
		Vector3 ShockerYScaleEnd = new Vector3(1, 0.82f, 1);
		float t = Time.deltaTime;
		while(t <= 0.1f)
		{
			Dish.transform.localPosition = Vector3.Lerp(DishYStart, DishYEnd, t / 0.1f);
			Shocker.transform.localScale = Vector3.Lerp(ShockerYScaleStart, ShockerYScaleEnd, t / 0.1f);
			yield return null;
			t += Time.deltaTime;
		}
		t = Time.deltaTime;
		while(t <= 0.1f)
		{
			Dish.transform.localPosition = Vector3.Lerp(DishYEnd, DishYStart, t / 0.1f);
			Shocker.transform.localScale = Vector3.Lerp(ShockerYScaleEnd, ShockerYScaleStart, t / 0.1f);
			yield return null;
			t += Time.deltaTime;
		}
		Dish.transform.localPosition = DishYStart;
		Shocker.transform.localScale = ShockerYScaleStart;
		isTriggered = false;
	}

	public IEnumerator Blink()
	{
		Blinker.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		Blinker.SetActive(false);
	}

	public IEnumerator Celebrate()
	{
		LeftCracker.GetComponent<ParticleSystem>().Play();
		RightCracker.GetComponent<ParticleSystem>().Play();
		NewScoreText.SetActive(true);
		// Fades the new-best text from clear to col over 0.2s, holds it for 1s, then fades it out
		// and hides it.
		float t = Time.deltaTime;
		while(t < 0.2f)
		{
			NewScoreText.GetComponent<Text>().color = Color.Lerp(Color.clear, col, t / 0.2f);
			yield return null;
			t += Time.deltaTime;
		}
		yield return new WaitForSeconds(1f);
		t = Time.deltaTime;
		while(t < 0.2f)
		{
			NewScoreText.GetComponent<Text>().color = Color.Lerp(col, Color.clear, t / 0.2f);
			yield return null;
			t += Time.deltaTime;
		}
		NewScoreText.GetComponent<Text>().color = Color.clear;
		NewScoreText.SetActive(false);
		yield return null;
	}
}
