/*
 * Each frame, forces the "Move" state on Animator layers 0 to 3 to a normalized time read from the
 * four sliders, so a slider poses its layer directly; a cleared toggle leaves that layer alone.
 */
using UnityEngine;

public class AnimationTest5 : MonoBehaviour {
    public Animator Animator;
    [Range(0, 1)]
    public float Input1;
    [Range(0, 1)]
    public float Input2;
    [Range(0, 1)]
    public float Input3;
    [Range(0, 1)]
    public float Input4;

    public bool EnabledInput1 = true;
    public bool EnabledInput2 = true;
    public bool EnabledInput3 = true;
    public bool EnabledInput4 = true;

    public void Update()
    {
        if(EnabledInput1)
        {
            // Normalized time spans the clip from 0 to 1, so Input1 at 0.5 shows the halfway pose
            // on layer 0.
            Animator.Play("Move", 0, Input1);
        }

        if(EnabledInput2)
        {
            Animator.Play("Move", 1, Input2);
        }

        if(EnabledInput3)
        {
            Animator.Play("Move", 2, Input3);
        }

        if(EnabledInput4)
        {
            Animator.Play("Move", 3, Input4);
        }
    }
}
