using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// This script handles any clock or countdowns in the scene.
/// </summary>
public class Timer : MonoBehaviour
{
    //Holds the total time in seconds.
    public float timerAmount;

    //Choices
    public bool isTimeClock;

    //Holds the status of timer
    private bool isRunning;
    private bool isComplete;
    private bool coolingDown;

    //Holds the timer that the time resets to when ResetTimer is called.
    private float defaultTime;

    //Holds time into Strings
    private string minutes;
    private string seconds;
    private string totalTime;

    public Text timeBox;

    // Use this for initialization
    private void Awake()
    {
        //Sets default time
        defaultTime = timerAmount;
    }

    // Use this for initialization
    private void Start()
    {
        //Starts the clock
        if (isTimeClock)
        {
            isRunning = true;
            StartCoroutine("StartClock");
        }

    }

    //Updates the timer text on the scene
    private void Update()
    {
        try
        {
            timeBox.text = PrintTime();
        }
        catch
        {

        }

    }

    #region COROUTINES
    //Starts the In scene clock.
    public IEnumerator StartClock()
    {
        while (isRunning)
        {
            timerAmount += 1;
            yield return new WaitForSeconds(1);
        }
    }

    public IEnumerator StartCountDown()
    {
        while (isComplete == false)
        {
            timerAmount -= 1;
            yield return new WaitForSeconds(1);
            if (timerAmount <= 0)
            {
                isComplete = true;
            }
        }
    }
    #endregion

    #region Global Functions
    /// <summary>
    /// Starts the scene count up clock
    /// </summary>
    private void TimeClock()
    {
        timerAmount += Time.deltaTime;
    }

    /// <summary>
    /// Starts the countdown clock
    /// </summary>
    private void CountDown()
    {
        timerAmount -= Time.deltaTime;
        if (timerAmount <= 0)
        {
            isRunning = false;
            isComplete = true;
        }

    }

    #endregion

    #region TIMER METHODS
    /// <summary>
    /// Starts the timer with passed in time.
    /// </summary>
    /// <param name="time"></param>
    public void StartTimer(float time)
    {
        timerAmount = time;
        isRunning = true;
        StopCoroutine("StartClock");
        StartCoroutine("StartClock");
    }

    /// <summary>
    /// Starts the timer.
    /// </summary>
    public void StartTimer()
    {
        isRunning = true;
        StopCoroutine("StartClock");
        StartCoroutine("StartClock");
    }

    /// <summary>
    /// Stops the timer.
    /// </summary>
    public void StopTimer()
    {
        isRunning = false;
    }

    /// <summary>
    /// Starts the Timer Cooldown with passed in time.
    /// </summary>
    /// <param name="coolTime"></param>
    /// <returns></returns>
    public IEnumerator Cooldown(float coolTime)
    {
        coolingDown = true;
        yield return new WaitForSeconds(coolTime);
        coolingDown = false;
    }

    /// <summary>
    /// Starts the Timer Cooldown with the current timer amount.
    /// </summary>
    /// <returns></returns>
    public IEnumerator Cooldown()
    {
        coolingDown = true;
        yield return new WaitForSeconds(timerAmount);
        coolingDown = false;
    }

    /// <summary>
    /// Minuses amount from the total time.
    /// </summary>
    /// <param name="amount"></param>
    public void MinusTime(float amount)
    {
        timerAmount -= amount;
    }

    /// <summary>
    /// Adds amount the the total time.
    /// </summary>
    /// <param name="amount"></param>
    public void AddTime(float amount)
    {
        timerAmount += amount;
    }

    /// <summary>
    /// Resets the timer to the default time we set.
    /// </summary>
    public void ResetTimer()
    {
        isRunning = false;
        isComplete = false;
        timerAmount = defaultTime;
    }

    /// <summary>
    /// Finds the text box the timer is printed in.
    /// </summary>
    public void FindTimeBox()
    {
        try
        {
            timeBox = GameObject.FindGameObjectWithTag("TimeBox").GetComponent<Text>();
        }
        catch
        {

        }

    }

    /// <summary>
    /// Prints out the time in minutes and seconds with the total time.
    /// </summary>
    public string PrintTime()
    {
        minutes = Mathf.Floor(timerAmount / 60).ToString("0");
        seconds = Mathf.Floor(timerAmount % 60).ToString("00");
        totalTime = string.Format("{0:0}:{1:00}", minutes, seconds);
        return totalTime;
    }

    /// <summary>
    /// Prints out the time in minutes and seconds with the passed in time.
    /// </summary>
    /// <param name="time"></param>
    public string PrintTime(float time)
    {
        minutes = Mathf.Floor(time / 60).ToString("0");
        seconds = Mathf.Floor(time % 60).ToString("00");
        totalTime = string.Format("{0:0}:{1:00}", minutes, seconds);
        return totalTime;
    }

    /// <summary>
    /// Returns the total timer amount. 
    /// </summary>
    /// <returns></returns>
    public float ReturnTime()
    {
        return timerAmount;
    }

    /// <summary>
    /// Returns if timer is cooling down.
    /// </summary>
    /// <returns></returns>
    public bool IsCoolingDown()
    {
        return coolingDown;
    }

    /// <summary>
    /// Returns if timer is running.
    /// </summary>
    /// <returns></returns>
    public bool IsRunning()
    {
        return isRunning;
    }

    /// <summary>
    /// Returns if timer is complete.
    /// </summary>
    /// <returns></returns>
    public bool IsCompleted()
    {
        return isComplete;
    }

    #endregion
}
