using System;
using UnityEngine;
using UnityEngine.Events;

namespace WelbeVel.Timers
{
	/// <summary>
	/// Clock of the elapsed time while running, formatted as "mm:ss". Its UnityEvents report the
	/// start, stop, reset and every tick.
	/// </summary>
	public abstract class TimerBase : MonoBehaviour
	{
		[Serializable]
		public class TimeSpanEvent : UnityEvent<TimeSpan> { }

		[Serializable]
		public class FormattedTimeEvent : UnityEvent<string> { }

		public TimeSpanEvent OnTimerStarted;
		public TimeSpanEvent OnTimerStopped;
		public UnityEvent OnTimerResetted;
		public TimeSpanEvent OnTimerElapsedTime;
		public FormattedTimeEvent OnTimerFormattedElapsedTime;

		protected string _formattedCurrentTime = string.Empty;
		protected float _elapsedTime;
		protected bool _isRunning;

		public void StartTimer()
		{
			_isRunning = true;
			if (OnTimerStarted != null)
				OnTimerStarted.Invoke(TimeSpan.FromSeconds(_elapsedTime));
		}

		public void StopTimer()
		{
			_isRunning = false;
			if (OnTimerStopped != null)
				OnTimerStopped.Invoke(TimeSpan.FromSeconds(_elapsedTime));
		}

		public void ResetTimer()
		{
			_elapsedTime = 0f;
			_formattedCurrentTime = string.Empty;
			if (OnTimerResetted != null)
				OnTimerResetted.Invoke();
		}

		/// <summary>
		/// The formatted time is reported only when it changes, once a second.
		/// </summary>
		protected virtual void Update()
		{
			if (!_isRunning)
				return;

			_elapsedTime += Time.deltaTime;
			TimeSpan elapsed = TimeSpan.FromSeconds(_elapsedTime);
			if (OnTimerElapsedTime != null)
				OnTimerElapsedTime.Invoke(elapsed);

			string formatted = string.Format("{0:00}:{1:00}", (int)elapsed.TotalMinutes, elapsed.Seconds);
			if (formatted != _formattedCurrentTime)
			{
				_formattedCurrentTime = formatted;
				if (OnTimerFormattedElapsedTime != null)
					OnTimerFormattedElapsedTime.Invoke(formatted);
			}
		}
	}
}
