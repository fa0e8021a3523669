/*
 * Works as a stopwatch on Time.timeSinceLevelLoad, taking out the time spent paused. Toggle
 * returns true once per timeDelay seconds of running time, measured from its last true result.
 */
using UnityEngine;

public class Timer : MonoBehaviour 
{
	public bool isStarted;
	public bool isPaused;
	private float timeDelay;
	
	/// <summary>
	/// -1 marks values not yet set by reset, so a read before StartTimer returns -1.
	/// </summary>
	private double start = -1;
	private double startTime = -1;
	private double seconds = -1;
	private double start_paused_seconds = -1;
	private double paused_seconds = -1;	
	
	public void reset()
	{
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}

	public void Stop()
	{
		reset();
		isPaused = false;
		isStarted = false;
	}
	
	public void StartTimer()
	{
		// A running timer is not restarted. Only Stop or reset clears isStarted.
		if (isStarted) {
			return;
		}
		
		reset();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}
	
	public void pause()
	{
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
		
	public void resume()
	{
		isPaused = false;
		paused_seconds += (Time.timeSinceLevelLoad - start_paused_seconds);
		
	}
	
	public void SetTimeDuration(float t)
	{
		timeDelay = t;
	}
	
	/// <summary>
	/// Moves start later, which cuts elapsed time: 10 s elapsed with Increment(4) gives 6 s. If
	/// start passes the current time, reset restarts from now.
	/// </summary>
	public void  Increment(float t)
	{
		start += t;
		if (start > Time.timeSinceLevelLoad) {
			reset();
		}
	}	
	
	public void Decrement(float t)
	{
		// Moves start earlier, which adds elapsed time. A start below 0 resets instead.
		start -= t;
		if (start < 0) {
			reset();
		}
	}
	
	public int GetElapsedTime()
	{
		if (!isPaused && isStarted) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;			
			return (int )seconds;
		}
		// While paused or stopped, returns the last computed value, frozen.
		return (int)seconds;
	}
	
	public float GetElapsedSeconds()
	{
		if (!isPaused && isStarted) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;			
			return (float )seconds;
		}
		return (float)seconds;
	}
	
	public bool Toggle()
	{
		if (!isPaused && isStarted) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			
			// With timeDelay 2, startTime 3.1 and seconds 5.3, the gap of 2.2 is at least 2, so
			// this returns true and startTime becomes 5.3. Lateness is not carried into the next
			// period.
			if (seconds - startTime >= timeDelay) {
				startTime = seconds;
				return true;
			}

			return false;
		}
		return false;
	}

}
