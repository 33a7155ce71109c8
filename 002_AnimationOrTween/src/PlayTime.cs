/*
 * Runs the play clock shown in timeLabel and the pause state. While isCountingTime is set, Update
 * adds each frame's delta to the static ts, or subtracts it in countdown mode, and calls Failed on
 * GUIController when the countdown reaches zero. Pausing sets timeScale to 0 and stops counting.
 * Escape toggles the pause menu only while exSet is false, and an application pause also pauses
 * play. Start leaves counting off and exSet on, so another script must call SetCountTime to begin,
 * and SetCountdown must come before Start to take effect.
 */
using UnityEngine;
using System;

public class PlayTime : MonoBehaviour
{
	public UILabel timeLabel;
	public GameObject pauseInterface;
	private bool paused;
	private bool exSet;     //set by other scripts exclusively
	private bool isCountdown;
	private double countdownTime;
	
	public static TimeSpan ts = new TimeSpan();
	public static bool isCountingTime = true;
	
	void PausePressed()
	{
		if(Finished.finishFlag || Failed.failedFlag)
		{ return; }
		
        paused = !paused;
		SetPauseInterface(paused);
    }
	
	void SetCountingTime(bool val)
	{
		isCountingTime = val;
	}
	
	void SetPauseInterface(bool isPaused)
	{
		if(Finished.finishFlag || Failed.failedFlag)
		{ return; }
		
		paused = isPaused;
		Time.timeScale = isPaused ? 0.0f : 1.0f;
		isCountingTime = !isPaused;
        pauseInterface.SetActive(isPaused);
	}
	
	/// <summary>
	/// Unlike SetPauseInterface, this skips the end-of-game check, does not show the pause menu,
	/// and blocks Escape while true.
	/// </summary>
	public void SetPauseEx(bool isPaused)
	{
		exSet = isPaused;
		paused = isPaused;
		Time.timeScale = isPaused ? 0.0f : 1.0f;
		isCountingTime = !isPaused;
	}
	
	public void SetCountTime(bool flag)
	{
		isCountingTime = flag;
		exSet = false;
	}
	
	public void SetPlayedTime(TimeSpan val)
	{
		ts = val;
	}
	
	public void GetPlayedTime(out TimeSpan val)
	{
		val = ts;
	}
	
	public void SetCountdown(double timeInSeconds)
	{
		isCountdown = true;
		countdownTime = timeInSeconds;
	}
	
	void Start()
	{
		if(isCountdown)
		{
			ts = TimeSpan.FromSeconds(countdownTime);
		}
		
		isCountingTime = false;
		paused = false;
		exSet = true;
		pauseInterface.SetActive(false);
		timeLabel.text = "00:00:00.000";
	}

	void Update()
	{
		//count
		if(isCountingTime)
		{
			if(isCountdown)
			{
				ts -= TimeSpan.FromMilliseconds(Time.deltaTime*1000);
				if(ts.CompareTo(TimeSpan.Zero) <= 0)
				{
					timeLabel.text = "00:00:00.000";
					//end of game
					GetComponent<GUIController>().Failed();
				}
				else
				{
					timeLabel.text = string.Format("{0:00}:{1:00}:{2:00}.{3:000}", ts.Hours, ts.Minutes, ts.Seconds,ts.Milliseconds);
				}
			}
			else
			{
				ts += TimeSpan.FromMilliseconds(Time.deltaTime*1000);
			
				timeLabel.text = string.Format("{0:00}:{1:00}:{2:00}.{3:000}", ts.Hours, ts.Minutes, ts.Seconds,ts.Milliseconds);
			}
			
		}
		
		//test esc key
		if(!exSet && Input.GetKeyDown(KeyCode.Escape))
		{
			PausePressed();
		}
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			if(!paused)
			{
				SetPauseInterface(true);
			}
		}
	}
}
