/*
 * Drives the weight of mixer 0 from a boom value between 0 and 1 that moves by a fixed step each
 * frame, or from the inspector's Value while debugging. GoUp, GoDown and ResetToZero only choose
 * the step. Only Update is overridden, so in the LateUpdate and FixedUpdate modes the base class
 * still pushes weights but the boom value never moves.
 */
using UnityEngine;
using UnityEngine.Events;

public class LoaderAnimations : VehicleAnimationBase
{
    [Range(0,1)]
    public float Value;

#region Testing

    [Header("Testing")]
    [SerializeField]
    private float _currentValueBoom;
    [SerializeField]
    private float _currentValueBucket;
    private float _updateValueBoom;
    private float _updateValueBucket;
    private float _lastValue;

    [ContextMenu("Up")]
    public void GoUp()
    {
        _updateValueBoom = 0.01f;
    }

    [ContextMenu("Down")]
    public void GoDown()
    {
        _updateValueBoom = -0.01f;
    }
    [ContextMenu("Zero")]
    public void ResetToZero()
    {
        _updateValueBoom = 0f;
    }
#endregion

    private void Awake()
    {
        _animator = this.GetComponent<Animator>();
        Instantiation();
        Play();
        SetEnabled(isEnabled: true);
    }

    protected override void Update()
    {
        if (_updateMode != UpdateMode.Update)
            return;

        UpdateValue();
        base.Update();
    }

    private void UpdateValue()
    {
        _currentValueBoom += _updateValueBoom;
        // Example: 0.995 plus 0.01 is clamped to 1.
        _currentValueBoom = Mathf.Clamp01(_currentValueBoom);
        if (_isDebugging)
        {
            UpdateInput(Value);
        }
        else
        {
            UpdateInput(_currentValueBoom);
        }
    }

    public override void UpdateInput(float input)
    {
        SetInput(index: 0, input: Mathf.Clamp01(input));
    }
}
