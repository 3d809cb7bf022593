/*
 * Coroutine timer that calls timerHendler every timeMS milliseconds, up to count times, after
 * newTimer and then start. pause or stop makes the next pending tick skip the handler and take
 * back its count, and stop also sets counter to 1.
 */
using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour
{	public delegate void Func(Timer target);
	int counter = 0;
	bool _pause=false;
		 int count;
		 int timeMS;
	public Timer.Func timerHendler;
	public void newTimer(int _count, int _timeMS)
	{		counter = 0; 	// сброс
				 count = _count;
				 timeMS = _timeMS;
	}
	public void start()
	{		if(counter<count){
			StartCoroutine(WaitAndTick(count,timeMS));
		}
	}
	public void stop(){
		counter = 1;
		_pause = true;
	}
	IEnumerator WaitAndTick(int count, int timeMS)
	{		counter++;
				 // Converts milliseconds to seconds, so a timeMS of 500 waits 0.5 s.
				 yield return new WaitForSeconds(timeMS/1000f);
		if(!_pause)
				{
						timerHendler(this);
						if(counter<count)
										StartCoroutine(WaitAndTick(count,timeMS));
				}
		else { counter--; _pause=false; }

	}
	public void pause(){
		_pause=true;
	}
}
