/*
 * Drives a set of AnimatorPlayData entries from whichever Unity update loop the update mode
 * selects, but only while the component is enabled. Awake gives each entry the shared Animator and
 * pushes the debug and enabled flags down to it. The setters then forward later changes to a
 * single entry chosen by index. GetPlayData clamps indexes into range, so once the array is
 * non-empty callers can pass any int.
 */
using UnityEngine;

public class VehicleAnimations : MonoBehaviour
{
    [SerializeField] private UpdateMode _updateMode;

    [SerializeField] private bool _isDebugging;
    [SerializeField] private bool _isEnabled;

    [SerializeField] private AnimatorPlayData[] _playDatas;
    [SerializeField] private Animator _animator;

    public UpdateMode UpdateMode
    {
        get { return _updateMode; }
    }
    public bool IsDebugging
    {
        get { return _isDebugging; }
    }
    public bool IsEnabled
    {
        get { return _isEnabled; }
    }
    public AnimatorPlayData[] PlayDatas
    {
        get { return _playDatas; }
    }
    
    /// <summary>
    /// Adds step to the entry's current time. With looping on, the result is wrapped into [0, 1):
    /// 0.8 + 0.3 becomes about 0.1, and 0.2 - 0.45 becomes 0.75 by adding 1 until the value is
    /// non-negative. With looping off, values outside that range pass through unchanged.
    /// </summary>
    public void UpdateNormalizedTime(int index, float step, bool looping)
    {
        AnimatorPlayData playData = GetPlayData(index);

        float normalizedTime = playData.NormalizedTime;
        normalizedTime = normalizedTime + step;

        if (looping == true)
        {
            while (normalizedTime < 0.0f) {
                normalizedTime += 1.0f;
            }
            // The while loop has already made the value non-negative, so % keeps it below 1.
            normalizedTime = normalizedTime % 1.0f;
        }

        playData.SetNormalizedTime(normalizedTime);
    }
    public float GetNormalizedTime(int index)
    {
        // Indexes the array directly, so unlike GetPlayData an out-of-range index throws here.
        return _playDatas[index].NormalizedTime;
    }

    public void SetPlayDatas(AnimatorPlayData[] playDatas)
    {
        // Swaps in the new array; Awake's per-entry setup is not applied to it.
        _playDatas = playDatas;
    }
    public void SetNormalizedTime(int index, float normalizedTime)
    {
        GetPlayData(index).SetNormalizedTime(normalizedTime);
    }
    public void SetSpeed(int index, float speed)
    {
        GetPlayData(index).SetSpeed(speed);
    }
    public void SetWeight(int index, float weight)
    {
        GetPlayData(index).SetLayerWeight(weight);
    }
    public void SetLayer(int index, int layer)
    {
        GetPlayData(index).SetLayer(layer);
    }
    public void SetStateName(int index, string stateName)
    {
        GetPlayData(index).SetStateName(stateName);
    }
    public void SetAnimator(int index, Animator animator)
    {
        GetPlayData(index).SetAnimator(animator);
    }
    public void SetEnabledState(bool isEnabled)
    {
        // The stored flag gates the update loops below as well as each entry.
        _isEnabled = isEnabled;
        foreach (AnimatorPlayData playData in _playDatas)
        {
            playData.SetEnabledState(_isEnabled);
        }
    }
    public void SetDebugState(bool isDebugging)
    {
        _isDebugging = isDebugging;
        foreach (AnimatorPlayData playData in _playDatas)
        {
            playData.SetDebugState(_isDebugging);
        }
    }
    public AnimatorPlayData GetPlayData(int index)
    {
        // A null or empty array throws; any other index is clamped rather than rejected.
        if (_playDatas == null)
        {
            throw new System.NullReferenceException("_playDatas");
        }
        else if (_playDatas.Length == 0)
        {
            throw new System.ArgumentOutOfRangeException("_playDatas");
        }

        return _playDatas[KeepInBounds(index)];
    }

    private void Awake()
    {
        // Every entry shares the component's Animator; SetAnimator can later give one entry its
        // own.
        foreach (AnimatorPlayData playData in _playDatas)
        {
            playData.SetAnimator(_animator);
        }

        SetDebugState(_isDebugging);
        SetEnabledState(_isEnabled);
    }

    private void Update()
    {
        // Only the loop matching the update mode runs, so each entry is updated once per frame or
        // physics step and never from several loops.
        if (_updateMode != UpdateMode.Update || 
            _isEnabled == false)
        {
            return;
        }

        foreach(AnimatorPlayData playData in _playDatas)
        {
            playData.Update();
        }
    }
    private void FixedUpdate()
    {
        if (_updateMode != UpdateMode.FixedUpdate || 
            _isEnabled == false)
        {
            return;
        }

        foreach (AnimatorPlayData playData in _playDatas)
        {
            playData.Update();
        }
    }
    private void LateUpdate()
    {
        if (_updateMode != UpdateMode.LateUpdate || 
            _isEnabled == false)
        {
            return;
        }

        foreach (AnimatorPlayData playData in _playDatas)
        {
            playData.Update();
        }
    }

    private int KeepInBounds(int index)
    {
        // Clamps the index into range: with 3 entries, 5 gives 2, -1 gives 0, and 1 stays 1.
        return index >= 0 ? index <= _playDatas.Length - 1 ? index : _playDatas.Length - 1 : 0;
    }
}
