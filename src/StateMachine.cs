/*
 * Runs an enum-driven state machine by finding, through reflection on an owner object, methods
 * named Begin_X, Update_X and End_X for each enum member X. The constructor builds three handler
 * arrays indexed by enum position. SetState calls the old state's End handler and then the new
 * state's Begin handler. Update calls the current state's Update handler.
 */
using System;
using System.Reflection;
using UnityEngine;

public class StateMachine<T> where T : struct, IConvertible {

    /// <summary>
    /// Each array holds one handler per enum member in Enum.GetNames order; a slot is null when the
    /// owner has no such method.
    /// </summary>
    private Action[] StartState;
    private Action[] UpdateState;
    private Action[] EndState;

    public T oldState { get; private set; }

    public T currentState { get; private set; }

    public T newState { get; private set; }

    private object stateClass;

    /// <summary>
    /// Stays false until the first SetState, so that call skips the same-state check and runs no
    /// End handler.
    /// </summary>
    private bool isInitialized;

    public StateMachine(object owner)
    {
        if (!typeof(T).IsEnum)
        {
            throw new ArgumentException("T must be an enumerated type");
        }
        stateClass = owner;
        CreateDelegate();
    }

    ~StateMachine()
    {
        for (int i = 0; i < StartState.Length; i++)
        {
            StartState[i] = null;
            UpdateState[i] = null;
            EndState[i] = null;
        }
    }

    public void SetState(T state, bool forceUpdate = false)
    {
        if (!typeof(T).IsEnum)
        {
            throw new ArgumentException("T must be an enumerated type");
        }

        // The enum value is used as the array index, so values must run 0, 1, 2 with no gaps for
        // the matching handlers to fire.
        int newIndex = (int)(object)state;

        // Once initialized, asking for the current state again is ignored; calling SetState(Idle)
        // twice runs Begin_Idle only once.
        if (((int)(object)currentState == newIndex || (int)(object)newState == newIndex) && isInitialized)
        {
            return;
        }

        int currentIndex = (int)(object)currentState;

        newState = state;

        if (EndState[currentIndex] != null && isInitialized)
        {
            EndState[currentIndex].Invoke();
        }

        isInitialized = true;

        oldState = currentState;

        currentState = state;

        if (StartState[newIndex] != null)
        {
            StartState[newIndex].Invoke();
        }

        // With forceUpdate, the new state's Update handler runs at once instead of waiting for the
        // next Update call.
        if (forceUpdate && UpdateState[newIndex] != null)
        {
            UpdateState[newIndex].Invoke();
        }
    }

    private void CreateDelegate()
    {
        string[] stateNames = Enum.GetNames(typeof(T));

        Array.Resize(ref StartState, stateNames.Length);
        Array.Resize(ref UpdateState, stateNames.Length);
        Array.Resize(ref EndState, stateNames.Length);

        for (int i = 0; i < stateNames.Length; i++)
        {
            StartState[i] = ConfigureDelegate("Begin_" + stateNames[i]);
            UpdateState[i] = ConfigureDelegate("Update_" + stateNames[i]);
            EndState[i] = ConfigureDelegate("End_" + stateNames[i]);
        }
    }

    private Action ConfigureDelegate(string functionName)
    {
        // Both public and non-public instance methods match; a found method with parameters or a
        // return value makes CreateDelegate throw.
        MethodInfo method = stateClass.GetType().GetMethod(functionName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);

        if (method != null)
        {
            return (Action)Delegate.CreateDelegate(typeof(Action), stateClass, functionName);
        }

        return null;
    }


    public void Update()
    {
        int currentIndex = (int)(object)currentState;

        if (UpdateState[currentIndex] != null)
        {
            UpdateState[currentIndex].Invoke();
        }
    }
}
