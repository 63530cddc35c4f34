/*
 * Runs callback timers as coroutines on one shared host. ProcessTimer's factory methods configure
 * a timer and hand it to ProcessCoroutine.control. That finds or creates a GameObject named Global
 * Timer carrying the host component and starts the timer's coroutine there. The coroutine waits
 * the set seconds and calls the callback through CastDone. It then ends, repeats indefinitely, or
 * stops after repeatTimes runs; Dispose and stop cancel it through the same host.
 */
using UnityEngine;
using System.Collections;
using System;

namespace TimerSpace
{
	class ProcessCoroutine : MonoBehaviour
	{
	    #region Singletone

	    static ProcessCoroutine process;
		static GameObject globalTimerObj;
		private static string objName = "Global Timer";

		internal static ProcessCoroutine control
        {
            get
            {
                // Rebuilt when either the component or its object has been destroyed; an existing
                // object with that name is reused before a new one is made.
                if (process == null || globalTimerObj == null)
                {
                    globalTimerObj = GameObject.Find(objName) ?? new GameObject(objName);
                    process = globalTimerObj.GetComponent<ProcessCoroutine>();
                    
					if (process == null)
					{
						process = globalTimerObj.AddComponent<ProcessCoroutine>();
					}
                }

				// Reactivated on every access, since disabling the host stops all of its
				// coroutines.
				globalTimerObj.SetActive(true);
                return process;
            }
        }

	    #endregion

	    internal void StartCurrentCoroutine(ProcessTimer timer)
		{
			if (timer != null)
			{
				// Starts only if the host is active, the timer is not already running, and its
				// delay is positive. A zero delay disposes the timer without ever calling the
				// callback.
				if (globalTimerObj.activeInHierarchy && !timer.onProcess && timer.expired > 0)
				{
					timer.cast = StartCoroutine(timer.numerator);
				}
				else if (timer.expired <= 0)
				{
					timer.Dispose();
				}
			}
		}

		internal void StopCurrentCoroutine(ProcessTimer timer)
		{
			if (timer.cast != null)
			{
				StopCoroutine(timer.cast);
			}
		}

		void OnDestroy()
		{
			StopAllCoroutines ();
		}

		void OnDisable()
		{
			OnDestroy ();
		}
	}

	public sealed class ProcessTimer : IDisposable
	{
        private Action<ProcessTimer> function = null;
		private float timerTime = 0;
		private Coroutine coroutine = null;
		private IEnumerator coroutineNumerator = null;
		private bool breakAfterDone = false;

		private ProcessTimer(){}

		#region Public interface

		public bool repeatTimer { get; set; }

		public bool onProcess { get; private set; }

		public int timesFinished { get; private set; }

		public int repeatTimes { get; private set; }

		public static ProcessTimer StartNewTimer(float timeSec, Action<ProcessTimer> function)
        {
			return StartNewTimer(timeSec, false, function);
        }

        public static ProcessTimer StartNewTimer(float timeSec, bool repeat, Action<ProcessTimer> function)
        {
			return StartNewTimer(timeSec, repeat, 0, function);
		}

		public static ProcessTimer StartNewTimer(float timeSec, int repeatTimes, Action<ProcessTimer> function)
		{
			return StartNewTimer(timeSec, repeatTimes > 0, repeatTimes, function);
		}

		/// <summary>
		/// From the public overload, a positive repeatTimes turns on repeat mode; e.g. 0.5 s with 3
		/// repeats fires three times and then disposes.
		/// </summary>
		private static ProcessTimer StartNewTimer(float timeSec, bool repeat, int repeatTimes, Action<ProcessTimer> function)
		{
			ProcessTimer timer = new ProcessTimer();
			timer.expired = timeSec;
			timer.action = function;
			timer.repeatTimer = repeat;
			timer.repeatTimes = repeatTimes > 0 ? repeatTimes : 0;
			
			ProcessCoroutine.control.StartCurrentCoroutine(timer);
			return timer;
		}

		public bool start()
		{
			// Allowed only while no enumerator is stored; stop and Dispose clear it, including the
			// Dispose that ends a run, and reading numerator stores a new one.
			if (coroutineNumerator == null && !onProcess)
			{
				breakAfterDone = false;
				ProcessCoroutine.control.StartCurrentCoroutine(this);
				return true;
			}
			else
			{
				return false;
			}
		}

		public bool stop()
		{
			if (coroutineNumerator != null)
			{
				ProcessCoroutine.control.StopCurrentCoroutine(this);
				coroutineNumerator = null;
				onProcess = false;
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion

		public Coroutine cast { get { return coroutine; }

            internal set{ if (value != null) coroutine = value; }
        }

        public IEnumerator numerator 
        {
			// Each read builds and records a fresh coroutine, which is what start() later checks.
			get { coroutineNumerator = LocalCoroutine (); return coroutineNumerator; }
            private set{ coroutineNumerator = value; }
        }

		private IEnumerator LocalCoroutine()
		{
			if (!repeatTimer)
            {
                //	Single mode
                onProcess = true;
                yield return new WaitForSeconds(expired);

                if (breakAfterDone)
                {
                    breakAfterDone = false;
                    yield break;
                }

                CastDone();

                // Lets a callback that switched repeatTimer on during the first run carry on into
                // the repeat loop.
                if(!repeatTimer)
                    yield break;
            }
            
            while (repeatTimer)
            {
                onProcess = true;
                yield return new WaitForSeconds(expired);

                if (breakAfterDone)
                {
                    breakAfterDone = false;
                    yield break;
                }

                CastDone();
            }
		}

		private void CastDone()
		{
			timesFinished++;

			if (function != null)
			{
				function(this);
			}

			// A repeating timer with repeatTimes 0 runs until stop, Dispose, or repeatTimer being
			// cleared.
			if (!repeatTimer)
			{
				Dispose();
			}
			else if (repeatTimes > 0 && timesFinished >= repeatTimes)
			{
				Dispose();
			}
		}

		public Action<ProcessTimer> action
		{
			get { return function; }

			set
			{
				if (value != null)
				{
					function = value;
				}
			}
		}

        public float expired
        {
			get { return timerTime; }
            set
            {
                // Negative delays clamp to 0, which StartCurrentCoroutine treats as a timer to
                // dispose.
                this.timerTime = value < 0 ? 0 : value; 
            }
        }
        
        public void Dispose()
        {
			// Set first so that a coroutine still waiting exits without calling the callback if it
			// resumes.
			breakAfterDone = true;
			coroutineNumerator = null;
			onProcess = false;
			ProcessCoroutine.control.StopCurrentCoroutine(this);
		}
	}
}
