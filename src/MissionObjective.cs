/*
 * Base for mission objectives: holds state, description and order, and turns state changes into
 * UnityEvents and C# events. Start fills an empty description through SetDescription and then runs
 * Init, which announces initialisation and gathers the other IBoolGate components on the same
 * object as modifiers. SetObjectiveState stores the state, fires OnObjectiveStateChanged, then
 * runs the Complete, Active or Inactive hook, which toggle _Active and the modifiers. Validate
 * passes only if no modifier has failed in this or an earlier call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// This component should be inherited by all objectives in 
/// a mission 
/// </summary>
[RequireComponent(typeof(ObjectiveEvents))]
public abstract class MissionObjective : BoolGateBase
{
    #region Events
    /// <summary>
    /// Initialised with empty delegates so invoking them needs no subscribers.
    /// </summary>
    public event System.Action StartHandler = delegate {};
    public event System.Action FinishHandler = delegate{};
    #endregion Events
    #region Serialized Fields
    [System.Serializable]
    public class ObjectiveStateChangedEvent : UnityEvent<MissionObjectiveState> { }
    [System.Serializable]
    public class MissionObjectiveInitializedEvent : UnityEvent<MissionObjective> { }
    [System.Serializable]
    public class OnObjectiveBecameActiveEvent : UnityEvent<string> { }

    [System.Serializable]
    public class OnBonusObjectiveFailedEvent : UnityEvent<BoolGateBase> { }



    /// <summary>
    /// Built in Init and null until then, so Validate and SetModifiersActivity need Init to have
    /// run.
    /// </summary>
    [HideInInspector]
    protected List<IBoolGate> objectiveModifiers;

    [SerializeField]
    protected MissionObjectiveState _objectiveState;
    [SerializeField]
    protected bool _globalObjective;
    [SerializeField]
    protected string _objectiveDescription;
    [SerializeField]
    public int objectiveOrder;

    [Space(15)]
    public ObjectiveStateChangedEvent OnObjectiveStateChanged;
    [Space(15)]
    public MissionObjectiveInitializedEvent OnObjectiveInitialized;
    [Space(15)]
    public OnBonusObjectiveFailedEvent BonusFailed;
    [Space(15)]
    public OnObjectiveBecameActiveEvent ObjectiveActiveEvent;

    #endregion Serialized Fields

    /// <summary>
    /// Only Validate writes this, and only to false, so one failed modifier check affects every
    /// later Validate result.
    /// </summary>
    protected bool result = true;
    #region Properties
    public MissionObjectiveState ObjectiveState { get { return _objectiveState; }}
    public bool GlobalObjective { get { return _globalObjective; } }

    public string ObjectiveDescription { get { return _objectiveDescription; }}

    #endregion Properties

    #region MonoBehaviour

    public virtual void Awake()
    {
    }

    protected virtual void Start()
    {
        // A serialized description wins; SetDescription runs only when it is null or empty.
        if (_objectiveDescription == null || _objectiveDescription == string.Empty)
        {
            SetDescription();
        }


        Init();
    }

    protected virtual void Init()
    {
        if (OnObjectiveInitialized != null)
        {
            OnObjectiveInitialized.Invoke(this);
        }

        objectiveModifiers = new List<IBoolGate>();
        IBoolGate[] mods = GetComponents<IBoolGate>();

        for(int i = 0; i < mods.Length; i++)
        {
            // GetComponents also returns this objective if it implements IBoolGate, so it is
            // excluded to keep Validate from calling itself.
            if (mods[i] != this)
            {
                objectiveModifiers.Add(mods[i]);
            }
        }
    }

    public override bool Validate()
    {
        for (int i = 0; i < objectiveModifiers.Count; i++)
        {
            IBoolGate mod = objectiveModifiers[i];
            // Null entries are skipped, and a failing modifier does not stop the loop.
            if (mod != null)
            {
                if (!mod.Validate())
                {
                    result = false;
                }
            }
        }
        return result;
    }
    #endregion MonoBehaviour

    protected virtual void OnBonusFailed()
    {
        if (BonusFailed != null)
        {
            BonusFailed.Invoke(this);
        }
    }

    #region State Methods

    /// <summary>
    /// No equality check: setting the current state again reruns its event and hook; the guarded
    /// SetTo methods avoid that.
    /// </summary>
    public void SetObjectiveState(MissionObjectiveState objectiveState)
    {
        _objectiveState = objectiveState;
        ObjectiveStateChanged();
    }

    protected bool CheckCurrentObjective(MissionObjectiveState objectiveState)
    {
        // True when every bit of objectiveState is also set in the current state; a zero argument
        // always matches.
        return ((_objectiveState & objectiveState) == objectiveState);
    }

    protected virtual void ObjectiveStateChanged()
    {

        // Listeners see the new state before the state hook runs.
        if (OnObjectiveStateChanged != null)
        {
            OnObjectiveStateChanged.Invoke(_objectiveState);
        }
        // Any other state value fires only the event above.
        switch (_objectiveState)
        {
            case (MissionObjectiveState.Complete):
                {
                    ObjectiveComplete();
                    break;
                }
            case (MissionObjectiveState.Active):
                {
                    ObjectiveActive();
                    break;
                }
            case (MissionObjectiveState.Inactive):
                {
                    ObjectiveInactive();
                    break;
                }
        }
    }

    protected virtual void ObjectiveComplete()
    {
        _Active = false;
        SetModifiersActivity(false);
        if (FinishHandler != null)
            FinishHandler();
    }

    /// <summary>
    /// Order: flag, modifiers, StartHandler, then the description goes to ObjectiveActiveEvent.
    /// </summary>
    protected virtual void ObjectiveActive()
    {
        _Active = true;
        SetModifiersActivity(true);
        if(StartHandler != null)
            StartHandler();

        if (ObjectiveActiveEvent != null)
        {
            ObjectiveActiveEvent.Invoke(_objectiveDescription);
        }
    }

    protected virtual void ObjectiveInactive()
    {
        _Active = false;
        SetModifiersActivity(false);
    }

    protected void SetModifiersActivity(bool active)
    {
        for(int i = 0; i < objectiveModifiers.Count; i++)
        {
            objectiveModifiers[i].Active = active;
        }
    }

    public void SetObjectiveOrder(int order)
    {
        objectiveOrder = order;
    }

    [ContextMenu("SetToComplete")]
    protected void SetToComplete()
    {
        // Ignored when already complete, so completion fires once per transition.
        if (_objectiveState != MissionObjectiveState.Complete)
        {
            SetObjectiveState(MissionObjectiveState.Complete);
        }
    }

    [ContextMenu("SetToActive")]
    protected void SetToActive()
    {
        if (_objectiveState != MissionObjectiveState.Active)
        {
            SetObjectiveState(MissionObjectiveState.Active);
        }
    }

    [ContextMenu("SetToInactive")]
    protected void SetToInactive()
    {
        if (_objectiveState != MissionObjectiveState.Inactive)
        {
            SetObjectiveState(MissionObjectiveState.Inactive);
        }
    }

    protected abstract void SetDescription();

    #endregion State Methods

}
