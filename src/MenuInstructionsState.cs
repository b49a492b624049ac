/*
 * Menu state for the instructions screen: on entry it fills the screen's instructions and guest
 * name from saved preferences and hooks the advance button, which asks the MainMenuController to
 * change to MenuIngameState; on exit that button's listeners are cleared.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuInstructionsState : MenuState
{
    #region CONSTANTS
    public const string STATE_NAME = "MenuInstructionsState";
    #endregion

    #region CONSTRUCTORS
    public MenuInstructionsState(MainMenuController pController) : base(pController)
	{
	
	}

    #endregion

    #region OVERRIDES
    public override string GetStateName()
    {
        return STATE_NAME;
    }

    public override void LoadState()
    {
        // Runs from the MenuState constructor, so the screen must already be in the scene when the
        // state is built; if none is found, _screen is null and SelectInitialButton throws.
        _screen = GameObject.FindObjectOfType<MenuInstructionsScreen>();
        _screen.SelectInitialButton();
    }

    public override void OnExecute()
    {
        base.OnExecute();
    }

    public override void OnEnter()
    {
        SetPreviousPlayerInfo();
        (_screen as MenuInstructionsScreen).PressToAdvanceButton.onClick.AddListener(OnPressAnyButtonPressed);
        base.OnEnter();
    }

    /// <summary>
    /// RemoveAllListeners drops every listener on the advance button, which matches the single
    /// AddListener in OnEnter so repeated entries don't stack handlers.
    /// </summary>
    public override void OnExit()
    {
        (_screen as MenuInstructionsScreen).PressToAdvanceButton.onClick.RemoveAllListeners();
        base.OnExit();
    }
    #endregion


    #region EVENTHANDLER

    private void OnPressAnyButtonPressed()
    {
        // Start the game when the player inputs a key

        ChangeState(MenuIngameState.STATE_NAME);
    }
    #endregion

    #region PRIVATEMETHODS

    /// <summary>
    /// Both texts fall back to built-in defaults when nothing has been saved yet.
    /// </summary>
    private void SetPreviousPlayerInfo()
    {
        (_screen as MenuInstructionsScreen).InstructionsText.text = PersistanceController.GetInstructions();
        (_screen as MenuInstructionsScreen).GuestNameText.text = "by: " + PersistanceController.GetGuestName();
    }
    #endregion
}
