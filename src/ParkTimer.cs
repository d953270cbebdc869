/*
 * Counts maxCount ticks of delay seconds each in a coroutine and then calls onComplete; with the
 * defaults that is 3 ticks, about 3 seconds. isCounting prevents a second coroutine from starting.
 * StopTimer, which WrongParking and OnDisable also call, cancels the coroutine and resets count.
 */
using System;
using System.Collections;
using UnityEngine;

public class ParkTimer : MonoBehaviour
{
    public int count;
    public float delay = 1;
    public int maxCount = 3;

    public Action onComplete;

    public AudioClip tickSound;
    public AudioClip completeSound;

    public bool isCounting
    {
        get;
        protected set;
    }

    protected Vector3 oldScale;

    private Coroutine countDownRoutine;

    public virtual void StartTimer()
    {
        if (!isCounting)
        {
            countDownRoutine = StartCoroutine(CountDown());
            isCounting = true;
        }
    }

    public virtual void WrongParking()
    {
        StopTimer();
    }

    public virtual void StopTimer()
    {
        isCounting = false;
        count = 0;
        if (countDownRoutine != null)
        {
            StopCoroutine(countDownRoutine);
            countDownRoutine = null;
        }
    }

    protected virtual void OnDisable()
    {
        StopTimer();
    }

    protected virtual IEnumerator CountDown()
    {
        while (count < maxCount)
        {
            yield return new WaitForSeconds(delay);
            count++;
        }

        // Count and isCounting are reset before the callback runs, so the callback is free to
        // start the timer again.
        count = 0;
        isCounting = false;

        if (onComplete != null)
        {
            onComplete();
        }
    }
}
