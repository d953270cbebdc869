/*
 * Drives two animation parts in sequence from one input: part 0 moves until it nears its end, then
 * part 1 takes over. Part 0 moves again only while part 1 is back near its start.
 */
using UnityEngine;

public class ForkliftController : VehicleAnimationController
{
    public AnimationInputData InputData;

    public const float ZERO = 0.00f;
    public const float ONE = 1.00f;
    public const float MAX = 2.00f;

    private AnimatorPlayData _part1;
    private AnimatorPlayData _part2;

    private float _input;


    protected override void PollOpperateInputs()
    {
        if (_part1 == null)
        {
            _part1 = _vehicleAnimations.GetPlayData(0);
        }
        if (_part2 == null)
        {
            _part2 = _vehicleAnimations.GetPlayData(1);
        }

        _input = PollAnimationInput(InputData);

        if (_part1.NormalizedTime < ONE)
        {
            _vehicleAnimations.UpdateNormalizedTime(0, _input, InputData.Looping);
        }

        // Past 0.99, input goes to part 1, and while part 1 is still below 0.01 part 0 is fed too,
        // which lets a lowering input hand back to part 0; part 0 between 0.99 and 1 gets the
        // delta from both branches.
        if (_part1.NormalizedTime > 0.99f)
        {
            _vehicleAnimations.UpdateNormalizedTime(1, _input, InputData.Looping);
            if (_part2.NormalizedTime < 0.01f)
            {
                _vehicleAnimations.UpdateNormalizedTime(0, _input, InputData.Looping);
            }
        }
    }

	protected override void CheckIfControlling()
	{
		_isControlling = PollInputs (_input);
	}
}
