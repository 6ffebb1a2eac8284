/*
 * Runs an eight-day daily reward cycle: the current day, the unlock time and whether the reward is
 * ready persist in PlayerPrefs, while Hour, Minute and Second hold a live countdown shown on the
 * current day's timer text. OnEnable and OnApplicationFocus rebuild the countdown from the stored
 * unlock time through CalculateCounDown. StartTimer then ticks it down once a second until the
 * Second setter finds it at zero and marks the reward ready. Claiming pays the day's coins, gems
 * and spins, sets the unlock one day ahead, restarts the countdown and moves the highlight to the
 * next day.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine.UI;
public class DailyBonusController : MonoBehaviour
{
    /// <summary>
    /// Persisted day from 1 to 8, default 1; every per-day list is read at Day - 1, so each list
    /// needs eight entries.
    /// </summary>
    public int Day
    {
        get
        {
            return PlayerPrefs.GetInt("DailyBonusDay",1);
        }
        set
        {
            // Writing 9 wraps to 1, so claiming on day 8 restarts the cycle.
            if (value > 8)
                PlayerPrefs.SetInt("DailyBonusDay", 1);
            else
                PlayerPrefs.SetInt("DailyBonusDay", value);

        }
    }
    /// <summary>
    /// Holds the unlock time of the next reward; with nothing stored it defaults to now, so the
    /// first reward is ready at once.
    /// </summary>
    public string DailyBonusStartTime { get { return PlayerPrefs.GetString("DailyBonusStartTime", DateTime.Now.ToString()); } set { PlayerPrefs.SetString("DailyBonusStartTime", value); } }
    public bool BonusAvailable {
        get { if (PlayerPrefs.GetInt("BonusAvailable",0) == 0) return false; else return true; }
         set {if (value==true) PlayerPrefs.SetInt("BonusAvailable",1); else PlayerPrefs.SetInt("BonusAvailable", 0);}
    }
    public int Hour;
    public int _minute;
    public int _second;
    public int Minute {
        get {return _minute;}

        set {

            if (value<0)
            {
                Hour--;
                _minute = 59;
            }
            else
            {
                _minute = value;
            }

        }
    }
    public int Second
    {
        get { return _second; }

        set {

            // Going below zero borrows downward: from 01:00:00 one tick makes Second -1, which
            // makes Minute -1 and Hour 0, and this shows as 00:59:59.
            if (value < 0)
            {
                Minute--;
                _second = 59;
            }
            else
            {

                _second = value;
            }
            // Reaching zero sets BonusAvailable, which ends StartTimer's loop.
            if (Hour <= 0 && _minute<=0 && _second<=0)
            {
                RewardCollectButton.interactable = true;
                BonusAvailable = true;
            }
        }
    }
    public Button RewardCollectButton;
    public Sprite RedButton;
    public Sprite GreenButton;
    public List<Image> BonusButtons = new List<Image>();
    public List<Text> TimerText = new List<Text>();
    public List<int>  DailyBonusCoinReward = new List<int>();
    public List<int> DailyBonusGemReward = new List<int>();
    public void CalculateCounDown()
    {
      DateTime Bonus_start_time = Convert.ToDateTime(DailyBonusStartTime);
        // Hours, Minutes and Seconds are components, not totals: a span of 5 h 3 m 7 s gives Hour
        // 5, Minute 3, Second 7. A past unlock gives negative parts, so the branch below decides
        // readiness from TotalSeconds.
        TimeSpan timeSpane = Bonus_start_time - DateTime.Now;
        Hour = timeSpane.Hours;
        Minute = timeSpane.Minutes;
        Second = timeSpane.Seconds;
        if (timeSpane.TotalSeconds <= 0)
        {
            RewardCollectButton.interactable = true;
            BonusAvailable = true;
            TimerText[Day - 1].text = "00:00:00";
        }
        else
        {
            // A reminder is scheduled for exactly the remaining seconds, so it fires when the
            // reward unlocks.
            NotificationExample.Instance.CancelAll();
            NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(timeSpane.TotalSeconds), " " + Application.productName, "It's been so long since you have played " + Application.productName + " Tap here to play now ", new Color(0, 0.6f, 1), NotificationIcon.Event);

        }

    }
    public void StartTimerMethod()
    {
        StartCoroutine(StartTimer());
    }
    public void SetBonusPannel()
    {
        for (int i=0;i<BonusButtons.Count;i++)
        {
            if (i == Day - 1)
                BonusButtons[i].sprite = GreenButton;
            else
                BonusButtons[i].sprite = RedButton;
        }
    }
    IEnumerator StartTimer()
    {
       
        while (!BonusAvailable)
        {
            yield return new WaitForSeconds(1);
            Second--;
            TimerText[Day - 1].text = Hour.ToString("00")+":"+Minute.ToString("00")+":"+Second.ToString("00");
           

        }
    }
    public void ClickONClaimReward()
    {
        // Clearing availability first keeps StartTimer's loop running; the rewards below are read
        // before Day advances.
        BonusAvailable = false;
        UIHandler.Instance.ShowMassageScreen("Congratulations You Have Collect " + DailyBonusCoinReward[Day-1] + " Coins, " + DailyBonusGemReward[Day - 1] + " Gems, And " + "Free Spin", "Collect Bonus");
        RewardCollectButton.interactable = false;
        DailyBonusStartTime = DateTime.Now.AddDays(1).ToString();
        CalculateCounDown();
        StartTimerMethod();
        Global.Instance.TotalGems += DailyBonusGemReward[Day-1];
        Global.Instance.TotalCoins += DailyBonusCoinReward[Day-1];
        if (Day == 8)
            Global.Instance.RemainingSpinner += 2;
        else
            Global.Instance.RemainingSpinner += 1;
        UIHandler.Instance.UpdateCoinAndGems();
        BonusButtons[Day - 1].GetComponent<Coffee.UIExtensions.UIShiny>().enabled = false;
        BonusButtons[Day - 1].GetComponent<Animator>().enabled = false;
        // Day 8 wraps to 1 here, so the shine and animation move back to the first button.
        Day++;
        SetBonusPannel();
        BonusButtons[Day - 1].GetComponent<Coffee.UIExtensions.UIShiny>().enabled = true;
        BonusButtons[Day - 1].GetComponent<Animator>().enabled = true;
    }
    void OnEnable()
    {
        BonusButtons[Day - 1].GetComponent<Coffee.UIExtensions.UIShiny>().enabled = true;
        BonusButtons[Day - 1].GetComponent<Animator>().enabled = true;
        if (!BonusAvailable)
        {
            CalculateCounDown();
            StartTimerMethod();
        }
        else
        {
            RewardCollectButton.interactable = true;
            SetBonusPannel();
        }
    }
    /// <summary>
    /// Regaining focus resyncs the countdown fields with the stored unlock time.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (focus && !BonusAvailable)
        {
            CalculateCounDown();
        }
    }
   
}
