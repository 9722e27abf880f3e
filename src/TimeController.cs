/*
 * Runs a level's countdown and drives the hoop's movement from the remaining seconds. OnEnable
 * starts at 1:00 and launches UpdateTimer, which ticks every 1.5 seconds and reschedules itself
 * until 0:00. At 0:00 it raises the retry panel through GamePlayController. In the time scenes,
 * Update turns on one of five movement flags for each ten-second band, and each tick plays the
 * hoop animation for the flag that is on. Ticks are skipped while GamePlayController reports
 * pause, stop or mission complete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TimeController : MonoBehaviour
{
    //Public and Serialize ***********************************
    public static TimeController instance;
    [SerializeField]
    private TextMesh timerText;
    /// <summary>
    /// Remaining time; the tick and AddExtraSeconds both keep second between 0 and 59.
    /// </summary>
    [HideInInspector] public int second, minute;
    [HideInInspector] public bool isMove,isMoveSideOne,isMoveSideTwo,
        isMoveUpDown,isMoveDownUp;
    /// <summary>
    /// Counts how many times the countdown has reached 0:00 on this component.
    /// </summary>
    public int timeUpCounter;
    //Unity Functions *****************************************

    private void Update()
    {
        // Outside the six time scenes the flags keep their last values (false unless set), so
        // ticks play no hoop animation there.
        if (SceneManager.GetActiveScene().name.Equals("WorldOneTime") ||
        SceneManager.GetActiveScene().name.Equals("WorldTwoTime") ||
        SceneManager.GetActiveScene().name.Equals("WorldThreeTime") || 
        SceneManager.GetActiveScene().name.Equals("WorldFourTime") ||
        SceneManager.GetActiveScene().name.Equals("WorldFiveTime") ||
        SceneManager.GetActiveScene().name.Equals("WorldSixTime"))
        {

            // Each band excludes both of its ends, so at exactly 50, 40, 30, 20, 10 or 0, or above
            // 50, the flags stay as they were. Example: second 35 turns on only isMoveSideOne.
            if (second < 50 && second > 40)
            {
                isMove = true;
                isMoveSideOne = false;
                isMoveSideTwo = false;
                isMoveUpDown = false;
                isMoveDownUp = false;
            }
            else if (second < 40 && second > 30)
            {
                isMove = false;
                isMoveSideOne = true;
                isMoveSideTwo = false;
                isMoveUpDown = false;
                isMoveDownUp = false;
            }
            else if (second < 30 && second > 20)
            {
                isMove = false;
                isMoveSideOne = false;
                isMoveSideTwo = true;
                isMoveUpDown = false;
                isMoveDownUp = false;
            }
            else if (second < 20 && second > 10)
            {
                isMove = false;
                isMoveSideOne = false;
                isMoveSideTwo = false;
                isMoveUpDown = true;
                isMoveDownUp = false;
            }
            else if (second < 10 && second > 0)
            {
                isMove = false;
                isMoveSideOne = false;
                isMoveSideTwo = false;
                isMoveUpDown = false;
                isMoveDownUp = true;
            }
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        // Each enable resets the time to one minute and starts a new tick chain.
        setTime(1,0);
        DisplayTime();
    }


    //set the Time in minutes and seconds
    public void setTime(int min, int sec)
    {
        minute = min;
        second = sec;
        // Each call starts a new UpdateTimer chain, and any chain already running keeps going as
        // well.
        StartCoroutine(UpdateTimer());
    }

    //Start Time Functionality************************
    IEnumerator UpdateTimer()
    {
        // Each tick waits 1.5 seconds, so one displayed second lasts 1.5 real seconds.
        yield return new WaitForSeconds(1.5f);
            if (!GamePlayController.instance.isPause && !GamePlayController.instance.isStop &&
                !GamePlayController.instance.isMissionComplete)
            {
                // Borrows a minute when the seconds run out, so 1:00 becomes 0:59 on the first
                // tick.
                if (second == 0 && minute > 0)
                {
                    second = 59;
                    minute--;
                }

                else
                {
                    second--;

                    // The warning animation and sound play only when minute is outside 1 to 9. For
                    // a timer under ten minutes that means 0:10 down to 0:00.
                    if (second <= 10)
                    {
                        if (minute != 1 && minute != 2 && minute != 3 && minute != 4 &&
                            minute != 5 && minute != 6 && minute != 7 && minute != 8 && minute != 9)
                        { 
                            timerText.GetComponent<Animator>().Play("TimerTextAnimation");
                            SoundController.instance.timer.Play();
                        }
                    }
                    else if (second >= 10)
                    {

                        timerText.GetComponent<Animator>().Play("TimerTextIdleAnimation");
                    }

                
                    // Hoop animations play only on plain decrement ticks, not on a minute
                    // rollover. If more than one flag were on, the first in this order wins.
                    if (isMove)
                {
                         GamePlayController.instance.hoopMove.Play("HoopMove");
                }

                else if (isMoveUpDown)
                {
                        GamePlayController.instance.hoopMove.Play("HoopMoveUpDown");
                }

                else if (isMoveDownUp)
                {
                        GamePlayController.instance.hoopMove.Play("HoopMoveDownUp");
                }

                else if (isMoveSideOne)
                {
                        GamePlayController.instance.hoopMove.Play("HoopMoveSideOne");
                }
                else if (isMoveSideTwo)
                {
                        GamePlayController.instance.hoopMove.Play("HoopMoveSideTwo");
                }
            }

                DisplayTime();
            }
            // This check also runs on skipped ticks, so a paused timer keeps polling every 1.5
            // seconds and then resumes where it stopped. At 0:00 no new tick is scheduled, which
            // ends the chain.
            if (minute == 0 && second == 0)
            {
                timeUpCounter++;
            GamePlayController.instance.TryAgainPanel();
            }
            else
            {
                StartCoroutine(UpdateTimer());
            }

    }

    //Display time on screen************************
    private void DisplayTime()
    {
        // Pads both parts to two digits, so minute 0 and second 5 are shown as 00:05.
        timerText.text = string.Format("{0:00}:{1:00}", minute, second);
    }

    // Add Extra Seconds recived from Addvitisment**********
    public void AddExtraSeconds()
    {
        // Random.Range with int arguments excludes the upper bound, so 30 to 49 seconds are added,
        // and one carry is enough: 0:25 plus 40 is 65, shown as 1:05. No tick is started here, so
        // after the chain has ended at 0:00 only the display changes.
        second = second + UnityEngine.Random.Range(30, 50);
        if (second >= 60)
        {
            minute++;
            second = second - 60;
        }
        DisplayTime();
    }

}
