/*
 * Each frame, enables the child behaviour state only while the bucket input of an excavator or
 * loader on the same object is outside a small dead zone on either side of zero.
 */
using UnityEngine;

public class AntiBucketCheat : MonoBehaviour 
{
    const float ExcavatorThreshold = 0.008f; // some rather arbitrary value that could be adjusted
    const float LoaderThreshold = 0.008f;

    private ExcavatorController _excavatorController;
    private LoaderController _loaderController;
    private IBehaviourState _behaviourState;

    void Awake()
    {
        _excavatorController = GetComponent<ExcavatorController>();
        _loaderController = GetComponent<LoaderController>();
        _behaviourState = GetComponentInChildren<IBehaviourState>();
    }

    void Update()
    {
        if ((_excavatorController == null && _loaderController == null) || _behaviourState == null)
            return;

        // When both controllers are present, the loader call runs second, so its result decides
        // the state for that frame.
        if (_excavatorController != null)
            _behaviourState.SetEnabledState(Mathf.Abs(_excavatorController.bucketInput) > ExcavatorThreshold);
        if (_loaderController != null)
            _behaviourState.SetEnabledState(Mathf.Abs(_loaderController.bucketInput) > LoaderThreshold);
    }
}
