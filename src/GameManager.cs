/*
 * Drives the game loop, score, tutorial and ads. Update starts one Doomsday coroutine at a time,
 * guarded by doom. Each Doomsday round fires a growing number of missiles through Bombard, which
 * takes a free object from a pool of three per shape and animates it with Project. During the
 * tutorial, Project holds each missile partway down, using halt, until the handle reaches the
 * required state. It then advances the tut step stored in PlayerPrefs. Scores, launch counts and
 * death counts also live in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour 
{
	public float gravity = 1.5f;
	public float rate = 0.8f;
	public float orthosize = 9.6f;
	public bool playable;
	public bool isPaused;
	public GameObject Holder1;
	public GameObject Holder3;
	public GameObject Holder4;
	public GameObject[] Triangles;
	public GameObject[] Circles;
	public GameObject[] Squares;
	public GameObject TimeText;
	public GameObject Indicators;
	public GameObject BC;
	public GameObject Handle;
	public GameObject Atman;
	public GameObject[] Blinkers;
	private int missileType;
	private int direction;
	public int counter;
	public bool doom;
	public bool extraWait;
	public bool halt;
	public bool atmanExec;
	public bool tutBlinks;
	public AudioSource Whoosh;
	public int limit;
	public int round;
	public float aspect;
	public float camWidth;
	public float missileOffset;
	public float missileEndPos;

	void Awake()
	{
		// For a 1080x1920 screen: aspect 0.5625, camWidth 5.4, missileOffset 5.4 + 0.4 = 5.8,
		// missileEndPos -(16.2 - 5.4) / 2 = -5.4.
		aspect = (float)Screen.width / Screen.height;
		camWidth = aspect * orthosize;
		missileOffset = camWidth + (camWidth / 13.5f);
		missileEndPos = -((16.2f - camWidth) / 2f);
	}

	void OnApplicationPause(bool pause)
	{
		// On resuming the app mid-run after the tutorial, the game is paused through ButtonManager
		// unless it is already paused.
		if(!pause && !isPaused && playable && PlayerPrefs.GetInt("tut") == 0)
		{
			BC.GetComponent<ButtonManager>().Pause();
		}
	}

	public void ManageAds()
	{
		// deathCount is reset to 0 in Start, so an ad is tried on every third death of a session,
		// preferring the video placement over rewardedVideo.
		PlayerPrefs.SetInt("deathCount", PlayerPrefs.GetInt("deathCount") + 1);
		if(PlayerPrefs.GetInt("deathCount") % 3 == 0)
		{
			if(Advertisement.IsReady("video"))
			{
				Advertisement.Show("video");
			}
			else if(Advertisement.IsReady("rewardedVideo"))
			{
				Advertisement.Show("rewardedVideo");
			}
		}
	}

	void Start () 
	{
		if(!PlayerPrefs.HasKey("score"))
		{
			PlayerPrefs.SetString("score", "0");
			TimeText.GetComponent<Text>().text = "0";
		}
		else
		{
			TimeText.GetComponent<Text>().text = PlayerPrefs.GetString("score");
		}

		// rate counts launches from 1 upward; once it is 0 it stays 0 and stops counting.
		if(!PlayerPrefs.HasKey("rate"))
		{
			PlayerPrefs.SetInt("rate", 1);
		}
		else if(PlayerPrefs.GetInt("rate") != 0)
		{
			PlayerPrefs.SetInt("rate", PlayerPrefs.GetInt("rate") + 1);
		}

		PlayerPrefs.SetInt("rater", 0);

		// Any stored tut value other than 0 restarts the tutorial from step 1.
		if(!PlayerPrefs.HasKey("tut") || PlayerPrefs.GetInt("tut") != 0)
		{
			PlayerPrefs.SetInt("tut", 1);
		}
		
		PlayerPrefs.SetInt("deathCount", 0);
	}

	public void Restart() 
	{
		TimeText.GetComponent<Text>().text = "0";
		playable = true;
		isPaused = false;
		rate = 0.8f;
		counter = 0;
		gravity = 1.2f;
		round = 0;
		doom = false;
		extraWait = false;
		halt = false;

		if(!PlayerPrefs.HasKey("tut") || PlayerPrefs.GetInt("tut") != 0)
		{
			PlayerPrefs.SetInt("tut", 1);
		}
	}

	void Update () 
	{
		if(!playable || isPaused)
		{
			return;
		}
		if(!doom)
		{
			doom = true;
			StartCoroutine(Doomsday());
		}
	}

	public void UpdateScore()
	{
		if(PlayerPrefs.GetInt("tut") == 0)
		{
			counter+= 10;
			TimeText.GetComponent<Text>().text = "" + counter;
		}
	}

	public IEnumerator Doomsday()
	{
		yield return new WaitForSeconds(1f);
		round++;
		// Integer Random.Range excludes its upper bound, so round 2 gives 6 or 7 missiles; round 1
		// is fixed at 3.
		limit = Random.Range(round * 3, (round * 3) + 2);
		if(round == 1)
		{
			limit = 3;
		}
		for(int i = 0; i < limit; i++)
		{
			if(!playable)
			{
				break;
			}
			// While paused or held by the tutorial the same slot is retried each frame, and
			// extraWait adds one more rate delay before firing after the hold ends.
			if(isPaused || halt)
			{
				i--;
				extraWait = true;
				yield return null;
			}
			else
			{
				if(extraWait)
				{
					extraWait = false;
					yield return new WaitForSeconds(rate);
				}
				Bombard();
				yield return new WaitForSeconds(rate);
			}
		}
		// Each round shortens the fall time by 0.02 (down to 1s) and the spacing by 0.01 (down to
		// 0.7s).
		gravity = Mathf.Max(1f, gravity - 0.02f);
		rate = Mathf.Max(0.7f, rate - 0.01f);
		// In the tutorial no new round begins here; Project clears doom when the last tutorial
		// step completes.
		if(PlayerPrefs.GetInt("tut") == 0)
		{
			doom = false;
		}
	}

	public void Bombard()
    {
		// Integer ranges give 1 to 3; tutorial steps 1, 2 and 3 force a square from the left, a
		// circle from the right and a triangle from the left.
		missileType = Random.Range(1,4);
		direction = Random.Range(1,4);

		if(PlayerPrefs.GetInt("tut") != 0)
		{
			if(PlayerPrefs.GetInt("tut") == 1)
			{
				missileType = 3;
				direction = 1;
			}
			else if(PlayerPrefs.GetInt("tut") == 2)
			{
				missileType = 2;
				direction = 3;
			}
			else
			{
				missileType = 1;
				direction = 1;
			}
		}
		
		if(missileType == 1)
		{
			// Uses the first inactive pooled object; if all three are active the third is reused
			// anyway.
			if(!Triangles[0].activeSelf)
			{
				StartCoroutine(Project(Triangles[0], direction));
			}
			else if(!Triangles[1].activeSelf)
			{
				StartCoroutine(Project(Triangles[1], direction));
			}
			else
			{
				StartCoroutine(Project(Triangles[2], direction));
			}
		}
		else if(missileType == 2)
		{
			if(!Circles[0].activeSelf)
			{
				StartCoroutine(Project(Circles[0], direction));
			}
			else if(!Circles[1].activeSelf)
			{
				StartCoroutine(Project(Circles[1], direction));
			}
			else
			{
				StartCoroutine(Project(Circles[2], direction));
			}
		}
		else
		{
			if(!Squares[0].activeSelf)
			{
				StartCoroutine(Project(Squares[0], direction));
			}
			else if(!Squares[1].activeSelf)
			{
				StartCoroutine(Project(Squares[1], direction));
			}
			else
			{
				StartCoroutine(Project(Squares[2], direction));
			}
		}
	}

	public IEnumerator Project(GameObject missile, int direction)
	{
		Vector3 end = new Vector3(0, missileEndPos, 0);
		Quaternion startAngle = Quaternion.Euler(new Vector3(0, 0, Random.Range(0f, 90f)));
		Quaternion endAngle = Quaternion.Euler(new Vector3(0, 0, Random.Range(180f, 270f)));

		Whoosh.Play();

		Vector3 start;
		// Direction 1 starts left off-screen, 2 at centre, 3 right; all fall from y 12 to the
		// shared end point.
		if(direction == 1)
		{
			start = new Vector3(-missileOffset, 12f, 0);
		}
		else if (direction == 2)
		{
			start = new Vector3(0, 12f, 0);
		}
		else
		{
			start = new Vector3(missileOffset, 12f, 0);
		}
		
		missile.SetActive(true);
		missile.GetComponent<SpriteRenderer>().enabled = true;

		// t advances by smoothDeltaTime toward gravity, so gravity is the fall time in seconds;
		// while paused t is reduced and added back, freezing the missile.
		float t = Time.smoothDeltaTime;
		while(t <= gravity)
		{
			if(isPaused)
			{
				t -= Time.smoothDeltaTime;
			}
			if(missile.GetComponent<Missile>().hit || (!isPaused && !playable))
			{
				break;
			}
			// Past 0.6s in the tutorial the missile is held until the handle state is -2, 1 or 0
			// for steps 1, 2 and 3; atmanExec and tutBlinks keep the hint coroutines from starting
			// twice.
			if(PlayerPrefs.GetInt("tut") != 0 && t > 0.6f)
			{
				halt = true;
				if(PlayerPrefs.GetInt("tut") == 1 && Handle.GetComponent<HandleManager>().state != -2)
				{
					t -= Time.smoothDeltaTime;
					if(!atmanExec)
					{
						StartCoroutine(ShowAtman(1));
					}
					if(!tutBlinks)
					{
						StartCoroutine(TutBlink(missile, Blinkers[2]));
					}
				}
				else if(PlayerPrefs.GetInt("tut") == 2 && Handle.GetComponent<HandleManager>().state != 1)
				{
					t -= Time.smoothDeltaTime;
					if(!atmanExec)
					{
						StartCoroutine(ShowAtman(2));
					}
					if(!tutBlinks)
					{
						StartCoroutine(TutBlink(missile, Blinkers[1]));
					}
				}
				else if(PlayerPrefs.GetInt("tut") == 3 && Handle.GetComponent<HandleManager>().state != 0)
				{
					t -= Time.smoothDeltaTime;
					if(!atmanExec)
					{
						StartCoroutine(ShowAtman(3));
					}
					if(!tutBlinks)
					{
						StartCoroutine(TutBlink(missile, Blinkers[0]));
					}
				}
			}

			missile.transform.position = Vector3.Lerp(start, end, t / gravity);
			missile.transform.rotation = Quaternion.Slerp(startAngle, endAngle, t / gravity);
			yield return null;
			t += Time.smoothDeltaTime;
		}
		
		// A run that ended during the fall hides the sprite and plays its particles before the
		// shrink that every missile gets.
		if(!isPaused && !playable)
		{
			missile.GetComponent<SpriteRenderer>().enabled = false;
			missile.GetComponent<ParticleSystem>().Play();
			yield return new WaitForSeconds(0.5f);
			missile.SetActive(false);
		}
		Vector3 startScale = missile.transform.localScale;
		Vector3 endScale = new Vector3(0, 0, 0);
		t = Time.deltaTime;
		while(t <= 0.1f)
		{
			missile.transform.localScale = Vector3.Lerp(startScale, endScale, t / 0.1f);
			yield return null;
			t += Time.deltaTime;
		}
		missile.GetComponent<SpriteRenderer>().enabled = false;
		missile.transform.localScale = startScale;
		missile.SetActive(false);
		
		// A held missile completes a tutorial step; after step 3 tut becomes 0, normal rounds
		// resume and the pause button is shown.
		if(halt)
		{
			halt = false;
			if(PlayerPrefs.GetInt("tut") == 1)
			{
				PlayerPrefs.SetInt("tut", 2);
			}
			else if(PlayerPrefs.GetInt("tut") == 2)
			{
				PlayerPrefs.SetInt("tut", 3);
			}
			else if(PlayerPrefs.GetInt("tut") == 3)
			{
				PlayerPrefs.SetInt("tut", 0);
				doom = false;
				BC.GetComponent<ButtonManager>().ShowPauseAfterTut();
			}
		}
    }

	public IEnumerator ShowAtman(int i)
	{
		atmanExec = true;
		Vector3 end;
		// Steps 1, 2 and 3 point Atman at Holder1, Holder4 and Holder3.
		if(i == 1)
		{
			end = new Vector3(Holder1.transform.position.x, -7.9f, 0);
		}
		else if(i == 2)
		{
			end = new Vector3(Holder4.transform.position.x, -7.9f, 0);
		}
		else
		{
			end = new Vector3(Holder3.transform.position.x, -7.9f, 0);
		}

		Atman.SetActive(true);
		// Repeats a 1s slide from the handle's current x to the target for as long as halt stays
		// set.
		while(halt)
		{
			for(float t = 0f; t <= 1f; t+= Time.deltaTime)
			{
				Vector3 start = new Vector3(Handle.transform.position.x, -7.9f, 0);
				Atman.transform.position = Vector3.Lerp(start, end, t);
				yield return null;
			}
			yield return null;
		}
		Atman.SetActive(false);
		atmanExec = false;
	}

	public IEnumerator TutBlink(GameObject missile, GameObject Blinker)
	{
		tutBlinks = true;
		// Flashes the missile's first child and the blinker in 0.25s on and off steps until halt
		// clears, then leaves both off.
		while(halt)
		{
			missile.transform.GetChild(0).gameObject.SetActive(true);
			Blinker.SetActive(true);
			yield return new WaitForSeconds(0.25f);

			missile.transform.GetChild(0).gameObject.SetActive(false);
			Blinker.SetActive(false);
			yield return new WaitForSeconds(0.25f);
		}
		missile.transform.GetChild(0).gameObject.SetActive(false);
		Blinker.SetActive(false);
		tutBlinks = false;
	}
}
