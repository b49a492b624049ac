/*
 * Menu state for play. On entering it fills the texts from saved data, resets the score and builds
 * a board; on exiting it clears the board. The T key jumps to the score state.
 */
using UnityEngine;

public class MenuIngameState : MenuState
{
    public const string STATE_NAME = "MenuIngameState";

    public MenuIngameState(MainMenuController pController) : base(pController)
    {
    }
    
    public override string GetStateName()
    {
        return STATE_NAME;
    }
    
    public override void LoadState()
    {
        // Finds the screen in the loaded scene; OnEnter and OnExit cast _screen, so this must run
        // before them.
        _screen = GameObject.FindObjectOfType<MenuIngameScreen>();

        _screen.SelectInitialButton();
    }

    public override void OnExecute()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            // The base OnExecute still runs after the change.
            ChangeState(MenuScoreState.STATE_NAME);
        }
        
        base.OnExecute();
    }
    
    public override void OnEnter()
    {
        SetPreviousPlayerInfo();
        // The score resets before the new board is generated.
        ScoreManager.Instance.ResetScore();
        (_screen as MenuIngameScreen).BoardGenerator.GenerateBoard();
        
        base.OnEnter();
    }
    
    public override void OnExit()
    {
        (_screen as MenuIngameScreen).BoardGenerator.ClearBoard();
        
        base.OnExit();
    }

    void SetPreviousPlayerInfo()
    {
        (_screen as MenuIngameScreen).InstructionsText.text = PersistanceController.GetInstructions();
        (_screen as MenuIngameScreen).GuestNameText.text = "by: " + PersistanceController.GetGuestName();
    }
}
