/*
 * Runs the level start countdown on a UI text: SetupCountDown finds the player, timer and audio
 * manager, freezes the player and timer, then starts a coroutine. After the count it frees the
 * player, starts the timer, and removes its own object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CountDown : MonoBehaviour
{
    Text CountDownDisplay;
    Timer time;
    PlayerMovement player;
    AudioSource tone;
    AudioClip startTone;
    AudioManager audioManager;
    bool playTone;

    public void SetupCountDown()
    {
        //Setting up members
        player = FindObjectOfType<PlayerMovement>();
        time = FindObjectOfType<Timer>();
        CountDownDisplay = GetComponent<Text>();
        audioManager = FindObjectOfType<AudioManager>();
        tone = GetComponent<AudioSource>();
        startTone = Resources.Load<AudioClip>("countdown-beep-single-E");

        player.enabled = false;
        time.timerAmount = 0;
        time.enabled = false;
        playTone = audioManager.UISoundEffects;

        StartCoroutine(StartCountDown());
    }

    IEnumerator StartCountDown()
    {     
       

        int CountDown = 3;
        // Shows 3, 2 and 1 for one second each, with a beep per number when sounds are on.
        while (CountDown > 0)
        {
            CountDownDisplay.text = CountDown.ToString();
            if(playTone)
            {
                tone.Play();
            }
            yield return new WaitForSeconds(1.0f);
            CountDown--;
        }

        //Start timer and player movement
        CountDown = 2;
        player.enabled = true;
        // Letting physics act on the ball again is what actually releases it.
        player.GetComponent<Rigidbody>().isKinematic = false;
        time.enabled = true;
        time.ResetTimer();
        time.FindTimeBox();
        time.StartTimer();
        // The start clip replaces the per-number beep for the final tone.
        tone.clip = startTone;
        if (playTone)
        {
            tone.Play();
        }


        // The counter is reused to keep START on screen for two seconds.
        while (CountDown > 0)
        {
            CountDownDisplay.text = "START";
            yield return new WaitForSeconds(1.0f);
            CountDown--;
        }

        // Destroying the object also ends this coroutine.
        Destroy(this.gameObject);
    }
}
