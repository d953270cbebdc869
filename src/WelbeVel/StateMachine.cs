/*
 * Drives an owner object through the values of an enum by calling the owner's methods named
 * Begin_, Update_ and End_ followed by each enum name. The constructor finds those methods once by
 * reflection and stores them in three arrays that share one index per enum member. SetState runs
 * the old state's End method and then the new state's Begin method. Update, called each tick, runs
 * the current state's Update method.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace WelbeVel
{
	public class StateMachine<T> where T :  struct, IConvertible
	{	
		/// <summary>
		/// Slots are filled by declaration position but read with the cast enum value, so the two
		/// agree only when each member's value equals its position, as in a default enum.
		/// </summary>
		private Action[] StartState ;
		private Action[] UpdateState ;
		private Action[] EndState ;
		
		private object stateClass ;
		
		public StateMachine(object owner)
		{
			if(typeof(T).IsEnum == false)
			{
				throw new ArgumentException("T must be an enumerated type");
			}
		
			stateClass = owner;	
			CreateDelegate() ;
		}
	
		public T 	oldState 		{ get; private set; }
		public T	currentState	{ get; private set; }
		public T	newState		{ get; private set; }
	
		 ~StateMachine()
		 {
			for(int i = 0 ; i < StartState.Length ; i++)
			{
				 StartState[i] = null ;
				 UpdateState[i] = null ;
				 EndState[i] = null ;
			}
		 }
	
	
		bool isInitialized ;
	
		public void SetState(T state, bool forceUpdate = false)
		{
			if(typeof(T).IsEnum == false)
			{
				throw new ArgumentException("T must be an enumerated type");
			}
		
			// Casting through object to int throws InvalidCastException unless the enum's
			// underlying type is int.
			int newIndex = (int)(object)state ;
			if((int)(object)currentState == newIndex || (int)(object)newState == newIndex)
			{
				// Before the first call, currentState holds the enum's default value, so setting
				// that same state still goes on once and runs its Begin method.
				if(isInitialized)
				{
					return ;
				}
			}
		
			int oldIndex = (int)(object)currentState ;
			newState = state ;
			
			if(EndState[oldIndex] != null && isInitialized)
			{
				EndState[oldIndex]() ;
			}
			
			// No state had begun before this, which is why End was skipped. With Idle=0 and Run=1,
			// a first SetState(Idle) runs only Begin_Idle, and a later SetState(Run) runs
			// End_Idle, then Begin_Run.
			isInitialized = true ;
			
			
			oldState = currentState ;
			currentState = state ;
			
			if(StartState[newIndex] != null)
			{
				StartState[newIndex]() ;
			}
			
			if(forceUpdate && UpdateState[newIndex] != null)
			{
				UpdateState[newIndex]() ;
			}
		}
	
	
		private void CreateDelegate()
		{
			string[] names = Enum.GetNames(typeof(T));

			Array.Resize(ref StartState, names.Length) ;
			Array.Resize(ref UpdateState, names.Length) ;
			Array.Resize(ref EndState, names.Length) ;

			for( int i = 0 ; i < names.Length ; i ++)
			{
				StartState[i] 	= ConfigureDelegate("Begin_" + names[i]);
				UpdateState[i] 	= ConfigureDelegate("Update_" + names[i]);
				EndState[i] 	= ConfigureDelegate("End_" + names[i]);
			}
		}
	
		private Action ConfigureDelegate(string functionName)
		{
			var method = stateClass.GetType().GetMethod(functionName, System.Reflection.BindingFlags.NonPublic | 
			    System.Reflection.BindingFlags.Public | 
			    System.Reflection.BindingFlags.InvokeMethod |
				System.Reflection.BindingFlags.Instance );
			
			if(method != null)
			{
				// The method must take no parameters and return void to bind as an Action;
				// otherwise this call throws.
				return (Action)Delegate.CreateDelegate(typeof(Action), stateClass, functionName) ; 	
			}
			
			// A missing method leaves a null slot, and every caller checks for null before
			// invoking.
			return default(Action) ;
		}	
	
		public void Update()
		{
			int index = (int)(object)currentState ;
			
			if(UpdateState[index] != null)
			{
				UpdateState[index]() ;
			}
		}
	}
}
