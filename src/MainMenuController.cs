/*
 * Runs the menu flow as a persistent singleton state machine built on PCFsmSimple. It registers
 * five menu states and starts in the initial one. It keeps a back-stack of the names of states it
 * has left, which GoToBackState pops. It also holds static values shared across scenes, such as
 * FRONT_INDEX, which popups raise and lower to draw on top.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Guest_05.Scripts;

public class MainMenuController : PCFsmSimple
{
    private static MainMenuController _instance;
    public static string GOTO_STATE = MenuInitialState.STATE_NAME;
    public static string MENUS_SCENE = "Menus";
    public static bool FirstTimeEnteringSingleRun = true;
    
    /// <summary>
    /// Names of states left by forward changes; a back change pops from here and pushes nothing.
    /// </summary>
    private Stack<string> _statesStack = new Stack<string>();
    
    /// <summary>
    /// Shared canvas sorting order; GenericPopupScreen adds one when it opens and takes one away
    /// when it closes.
    /// </summary>
    public static int FRONT_INDEX = 10;

    /// <summary>
    /// Counts PrintStack calls so each log line is numbered.
    /// </summary>
    int stackPrint = 1;
    
    public static MainMenuController Instance
    {
        get { return _instance; }
    }

    public void Awake()
    {
        //set up to 1920x1080 res
        Screen.SetResolution(1920, 1080, true);
        
        // The first instance persists across scenes; any later copy destroys itself before
        // building states.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // Only the surviving instance builds its states.
        this.InitializeMachine();

    }

    public void Start()
    {
        if (FirstTimeEnteringSingleRun)
        {
            FirstTimeEnteringSingleRun = false;
        }
    }

    public override void InitializeMachine()
    {
        this._paused = false;

        // Each state is added once under its name, and the initial state is given by that name.
        this.AddState(new MenuInitialState(this));
        this.AddState(new MenuInstructionsState(this));
        this.AddState(new MenuIngameState(this));
        this.AddState(new MenuScoreState(this));
        this.AddState(new MenuTwistState(this));

        this.SetInitialState(MenuInitialState.STATE_NAME);
    }

    public void RestartMachine()
    {
        // Each state runs LoadState again, which re-finds its screen in the current scene.
        foreach (PCStateSimple s in _states.Values)
        {
            (s as MenuState).LoadState();
        }

        // The current state is entered again only when the base flag _firstUpdate is set.
        if (_firstUpdate)
        {
            this._currentState.OnEnter();
        }
    }
    
    public void ChangeToMenus(Action pOnSceneLoaded = null)
    {
        // Clears the back-stack so going back after loading the menus scene cannot lead to a state
        // from before the load.
        ClearStackStates();
        (_currentState as MenuState).LoadScene(MENUS_SCENE, pOnSceneLoaded);
    }
    
    public bool ChangeState(string pNewCurrentState, bool isGoingBack = false)
    {
        // The base is always called with false; isGoingBack only decides whether the left state is
        // pushed.
        bool changed = base.ChangeState(pNewCurrentState, false);

        if (changed  && !isGoingBack)
        {
            // Example: going from Initial to Instructions pushes "MenuInitialState"; GoToBackState
            // pops it and changes back without pushing.
            _statesStack.Push(_previousState.GetStateName());
        }

        return changed;
    }

    private string GetBackState()
    {
        if (_statesStack.Count > 0)
        {
            return _statesStack.Pop();
        }
        else
        {
            // On an empty stack, an empty name is passed on to ChangeState.
            return "";
        }
    }

    public void ClearStackStates()
    {
        _statesStack.Clear();
    }

    
    public void GoToBackState()
    {
        ChangeState(GetBackState(), true);
    }

    public void PrintStack()
    {
        string stack = "";
        // Stack.ToArray lists the top item first, so the log shows the most recently left state
        // first.
        var items = _statesStack.ToArray();
        
        for (int i = 0; i < items.Length; i++)
        {
            stack = stack + items[i] + " -> ";
        }

        Debug.Log(stackPrint + " - " + stack);

        stackPrint++;
    }

}
