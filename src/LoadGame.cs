/*
 * Keeps the screen from sleeping and asks for 120 frames per second, then Hold waits 0.2 seconds
 * before loading the scene named Game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadGame : MonoBehaviour
{
   private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 120;
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Hold());
    }
    public IEnumerator Hold()
    {
        yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene("Game");
    }
}
