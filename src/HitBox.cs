/*
 * Filters Unity trigger callbacks by a single tag, a tag list or a layer mask, and forwards the
 * ones that pass as UnityEvents. Each callback first tests the other collider against
 * _checkingMode, then tests that its phase is enabled in the _triggerStateChecking flags. It then
 * raises OnHitboxStateChanged with the phase, before the event for that phase. Enter and Stay
 * report HitBoxState.Trigger, while Exit reports None.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class HitBox : MonoBehaviour
{
    public const string DefaultTag = "Player";
    public const TriggerState DefaultTriggerStateChecking = TriggerState.EnterExit;
    private HitBoxState _hitBoxState;
    private TriggerState _triggerState;

    [SerializeField]
    private TriggerState _triggerStateChecking = DefaultTriggerStateChecking;

    [SerializeField]
    private CheckingMode _checkingMode;

    [SerializeField]
    private string _tag = DefaultTag;

    /// <summary>
    /// Read only in MultipleTags mode, while _tag is read only in Tag mode and _layer only in Layer
    /// mode.
    /// </summary>
    [SerializeField]
    private string[] _tags = new[] {DefaultTag};

    [SerializeField]
    private LayerMask _layer;

    public UnityEvent OnTriggerEntered;
    public UnityEvent OnTriggerStayed;
    public UnityEvent OnTriggerExited;
    public HitboxStateChangedEvent OnHitboxStateChanged;

    private void OnTriggerEnter(Collider other)
    {
        if (!Check(other))
        {
            return;
        }

        if (!CheckTriggerState(TriggerState.Enter))
        {
            return;
        }

        HitBoxStateChanged(HitBoxState.Trigger, TriggerState.Enter);

        TriggerEntered();
    }


    private void OnTriggerStay(Collider other)
    {
        if (!Check(other))
        {
            return;
        }

        if (!CheckTriggerState(TriggerState.Stay))
        {
            return;
        }

        HitBoxStateChanged(HitBoxState.Trigger, TriggerState.Stay);

        TriggerStayed();
    }

    private void OnTriggerExit(Collider other)
    {
        if (!Check(other))
        {
            return;
        }

        if (!CheckTriggerState(TriggerState.Exit))
        {
            return;
        }

        HitBoxStateChanged(HitBoxState.None, TriggerState.Exit);

        TriggerExited();
    }


    private bool Check(Collider other)
    {
        switch (_checkingMode)
        {
            case CheckingMode.Layer:
                return CheckLayer(other.gameObject.layer);
            case CheckingMode.MultipleTags:
                return CheckTags(other.tag);
            case CheckingMode.Tag:
                return CheckTag(other.tag);
            // Any mode not listed here rejects every collider.
            default:
                return false;
        }
    }


    private bool CheckTriggerState(TriggerState triggerState)
    {
        // A phase passes only if all of its bits are set in the mask; for example, a mask
        // combining Enter and Exit lets those two through and rejects Stay.
        return (_triggerStateChecking & triggerState) == triggerState;
    }


    private bool CheckTag(string tag)
    {
        // string.Equals is ordinal and case-sensitive, so "player" does not match "Player".
        return tag != null && tag.Equals(_tag);
    }

    private bool CheckTags(string tag)
    {
        // A null or empty list, or an untagged lookup returning null, rejects the collider.
        if (_tags == null || _tags.Length <= 0 || tag == null)
        {
            return false;
        }

        for (var i = 0; i < _tags.Length; i++)
        {
            if (_tags[i] == tag)
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckLayer(int layer)
    {
        // Matches when the layer's bit is set in the _layer mask.
        return (_layer.value & (1 << layer)) != 0;
    }

    private void HitBoxStateChanged(HitBoxState hitboxState, TriggerState triggerState)
    {
        if (OnHitboxStateChanged != null)
        {
            OnHitboxStateChanged.Invoke(hitboxState, triggerState);
        }
    }

    private void TriggerEntered()
    {
        if (OnTriggerEntered != null)
        {
            OnTriggerEntered.Invoke();
        }
    }

    private void TriggerStayed()
    {
        if (OnTriggerStayed != null)
        {
            OnTriggerStayed.Invoke();
        }
    }

    private void TriggerExited()
    {
        if (OnTriggerExited != null)
        {
            OnTriggerExited.Invoke();
        }
    }
}
