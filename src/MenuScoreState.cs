using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScoreState : MenuState
{
    #region CONSTANTS
    public const string STATE_NAME = "MenuScoreState";
    #endregion

    #region CONSTRUCTORS
    public MenuScoreState(MainMenuController pController) : base(pController)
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
        // Found when the state is constructed; if no score screen exists then, _screen is null
        // and the call below throws.
        _screen = GameObject.FindObjectOfType<MenuScoreScreen>();
        _screen.SelectInitialButton();
    }

    public override void OnExecute()
    {
        base.OnExecute();
    }

    public override void OnEnter()
    {
        (_screen as MenuScoreScreen).PressToAdvanceButton.onClick.AddListener(OnPressAnyButtonPressed);

        (_screen as MenuScoreScreen).GuestNameText.text = "Blame goes to: " + PersistanceController.GetGuestName();
        (_screen as MenuScoreScreen).ScorePercentText.text = ScoreManager.Instance.GetScorePercent() + "%";
        base.OnEnter();
    }

    public override void OnExit()
    {
        (_screen as MenuScoreScreen).PressToAdvanceButton.onClick.RemoveAllListeners();
        base.OnExit();
    }
	#endregion


	#region EVENTHANDLER

	private void OnPressAnyButtonPressed()
	{
		// Go to the rule twist screen when the player inputs a key

		ChangeState(MenuTwistState.STATE_NAME);
	}
    #endregion
}
