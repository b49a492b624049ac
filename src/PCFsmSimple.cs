/*
 * Minimal finite state machine on a MonoBehaviour: states are kept by name, and each tick sends
 * the current state OnEnter once and OnExecute afterwards. ChangeState runs the old state's
 * OnExit, remembers it as the previous state and enters the new one. Subclasses supply
 * InitializeMachine.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class PCFsmSimple : MonoBehaviour
{
    protected PCStateSimple _currentState;
    protected PCStateSimple _previousState;
	protected Dictionary<string, PCStateSimple> _states = null;

	public PCStateSimple PreviousState
	{
		get
		{
			return _previousState;
		}
	}

	protected bool _paused = true;

	protected bool _firstUpdate = true;

	[SerializeField]
	protected bool _useUpdate = false;

    public abstract void InitializeMachine();

	void FixedUpdate()
	{
		if (!_useUpdate)
			Step();
	}

	/// <summary>
	/// FixedUpdate does not run while Time.timeScale is 0, so Update takes over stepping then, even
	/// when _useUpdate is false.
	/// </summary>
	void Update()
	{
		if (_useUpdate || Time.timeScale == 0)
			Step();
	}

    protected virtual void Step()
    {
        // Nothing happens while _paused is true, which is its starting value.
        if (!_paused)
        {
            if (_currentState != null)
            {
                if (_firstUpdate)
                {
                    _currentState.OnEnter();
                    _firstUpdate = false;
                }
                else
                    _currentState.OnExecute();
            }
        }
    }

    //-------------------------
    //     FSM functions
    //-------------------------
    public void AddState(PCStateSimple pNewState)
    {
        // The first state added becomes current; a duplicate name throws from Dictionary.Add.
        if (_states == null)
        {
            _states = new Dictionary<string, PCStateSimple>();
            _currentState = pNewState;
        }

        _states.Add(pNewState.GetStateName(), pNewState);
    }

    public PCStateSimple GetStateByName(string pName)
    {
        return _states[pName];
    }

    public void SetInitialState(PCStateSimple pInitialState)
	{
		_currentState = pInitialState;
	}

    public void SetInitialState(string pInitialState)
    {
        // TryGetValue leaves _currentState null for an unknown name, which is then logged.
        _states.TryGetValue(pInitialState, out _currentState);
        if (_currentState == null)
        {
            Debug.LogError("The state does not exists");
        }
    }

    public virtual bool ChangeState(string pNewCurrentState, bool isGoingBack = false)
    {
       
        // Returns false without calling any hooks when the target is already current or unknown;
        // unknown names are also logged.
        if (_states != null && (!_states.ContainsKey(pNewCurrentState) || _states[pNewCurrentState] != _currentState))
        {
            //the state must be contained or the transition does nothing
            if (_states.ContainsKey(pNewCurrentState))
            {
                _currentState.OnExit();
                _previousState = _currentState;
                _currentState = _states[pNewCurrentState];
                _currentState.OnEnter();
                return true;
            }
            else
            {
                Debug.LogError("Cannot make transition. State: " + pNewCurrentState + " does not exist.");
            }
        }
        return false;
    }

}
