/*
 * Countdown modifier: while active, it subtracts frame time from remainingTime, which Start resets
 * from totalTimeSeconds. At zero or below it reports failure once and deactivates itself, so
 * Validate stays false from then on.
 */
using UnityEngine;

public class TimeLimitModifier : MissionModifier {

    [SerializeField]
    private float totalTimeSeconds;

    [SerializeField]
    private float remainingTime;

    public override bool Validate() {
        // Fails with the countdown, at zero remaining time.
        return remainingTime > 0f;
    }

    private void Start() {
        remainingTime = totalTimeSeconds;
    }

    private void Update() {
        //reduce time
        if (_Active) {
            remainingTime -= Time.deltaTime;

            if (remainingTime <= 0f) {
                OnModifierFailed();
                SetModifierInactive();
            }
        }
    }
}
