/*
 * First menu state. On entering it shows the saved guest name and wires the advance and quit
 * buttons; the advance button moves to the instructions state. Escape or the quit button quits the
 * application. OnExit removes the button listeners.
 */
using UnityEngine;

public class MenuInitialState : MenuState
{
    public const string STATE_NAME = "MenuInitialState";

    public MenuInitialState(MainMenuController pController) : base(pController)
    {
    }
    
    public override string GetStateName()
    {
        return STATE_NAME;
    }
    
    public override void LoadState()
    {
        _screen = GameObject.FindObjectOfType<MenuInitialScreen>();

        _screen.SelectInitialButton();
    }

    public override void OnExecute()
    {
        // Escape quits the same way the quit button does.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnExitButtonPressed();
        }
        
        base.OnExecute();
    }
    
    public override void OnEnter()
    {
        SetupGuestName();
        
        (_screen as MenuInitialScreen).PressToAdvanceButton.onClick.AddListener(OnPressAnyButtonPressed);
        (_screen as MenuInitialScreen).QuitGameButton.onClick.AddListener(OnExitButtonPressed);
        // Selects the first button again each time the state is entered.
        _screen.SelectInitialButton();
        
        base.OnEnter();
    }
    
    /// <summary>
    /// OnEnter adds listeners on every entry, so removing them here keeps handlers from doubling on
    /// re-entry.
    /// </summary>
    public override void OnExit()
    {
        (_screen as MenuInitialScreen).PressToAdvanceButton.onClick.RemoveAllListeners();
        (_screen as MenuInitialScreen).QuitGameButton.onClick.RemoveAllListeners();
        
        base.OnExit();
    }

    void OnPressAnyButtonPressed()
    {
        ChangeState(MenuInstructionsState.STATE_NAME);
    }

    void ExitGame()
    {
        // Application.Quit has no effect in the editor, so the log line is the only sign there.
        Application.Quit();
        Debug.Log("Exit Game!!");
    }
    
    void OnExitButtonPressed()
    {
        ExitGame();
    }

    void SetupGuestName()
    {
        (_screen as MenuInitialScreen).GuestNameText.text = GetGuestName();
    }

    private string GetGuestName()
    {
        return "and: " + PersistanceController.GetGuestName();
    }
}
