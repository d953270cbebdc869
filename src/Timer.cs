/*
 * Counts up to a maximum number of fixed delays in a coroutine and reports each phase through
 * OnTimerStateChanged. A start raises Started and then, synchronously inside StartCoroutine,
 * Counting. After maxCount delays the timer resets its count and raises Completed. StopTimer ends
 * the coroutine, resets the count and raises Stopted. For example, a delay of 1 and a maxCount of
 * 3 complete after about three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Timer : MonoBehaviour, ITimer {
    public const float DefaultDelay = 1f;
    public const int DefaultMaxCount = 3;

    [SerializeField]
    protected float _delay = DefaultDelay;

    [SerializeField]
    protected int _maxCount = DefaultMaxCount;

    protected int _count;

    protected bool _isCounting;

    protected Coroutine _countingRoutine;

    public TimerStateChanged OnTimerStateChanged;

    public float Delay { get { return _delay; } }
    public int MaxCount { get { return _maxCount; } }
    public int Count { get { return _count; } }
    public bool IsCounting { get { return _isCounting; } }

    public virtual void StartTimer() {
        StartTimer(_delay, _maxCount);
    }

    public virtual void StartTimer(float delay) {
        StartTimer(delay, _maxCount);
    }

    public virtual void StartTimer(int maxCount) {
        StartTimer(_delay, maxCount);
    }

    public virtual void StartTimer(float delay, int maxCount) {
        // Delay and count are stored even when a count is already running. The running coroutine
        // reads these fields on each loop, so the new values affect it.
        SetDelay(delay);
        SetMaxCount(maxCount);

        if (!_isCounting) {
            _isCounting = true;
            StateChanged(TimerState.Started);
            _countingRoutine = StartCoroutine(Counting());
        }
    }

    public virtual void StopTimer() {
        _isCounting = false;
        _count = 0;

        if (_countingRoutine != null) {
            StopCoroutine(_countingRoutine);
            _countingRoutine = null;
        }
        // Stopted is raised even when no count was running.
        StateChanged(TimerState.Stopted);
    }

    protected virtual IEnumerator Counting() {
        StateChanged(TimerState.Counting);

        // With maxCount 0 the loop is skipped, and Completed follows Counting at once.
        while (_count < _maxCount) {
            if (!_isCounting) {
                _count = 0;
                yield break;
            }

            yield return new WaitForSeconds(_delay);

            _count++;
        }

        _count = 0;
        _isCounting = false;
        StateChanged(TimerState.Completed);
    }

    protected virtual void SetDelay(float delay) {
        // Only negative values fall back to the defaults; zero is kept.
        if (delay < 0f) {
            delay = DefaultDelay;
        }

        _delay = delay;
    }

    protected virtual void SetMaxCount(int maxCount) {
        if (maxCount < 0) {
            maxCount = DefaultMaxCount;
        }

        _maxCount = maxCount;
    }

    protected virtual void StateChanged(TimerState state) {
        if (OnTimerStateChanged != null) {
            OnTimerStateChanged.Invoke(state);
        }
    }
}
