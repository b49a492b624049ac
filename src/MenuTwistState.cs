/*
 * Menu state where one matching rule is changed at random each time it is entered; the screen then
 * shows, for every shape, fill and outline color, the image of the value it must now be matched
 * with. Submitting stores the typed guest name and instructions, which the instructions and score
 * states later display, and returns to MenuInitialState.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuTwistState : MenuState
{
    #region CONSTANTS
    public const string STATE_NAME = "MenuTwistState";
    #endregion

    #region CONSTRUCTORS
    public MenuTwistState(MainMenuController pController) : base(pController)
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
        _screen = GameObject.FindObjectOfType<MenuTwistScreen>();
        _screen.SelectInitialButton();
    }

    public override void OnExecute()
    {
        base.OnExecute();
    }

    public override void OnEnter()
    {
        // Randomize first: UpdateRules reads ScoreManager's current rules, so the images reflect
        // the rule just changed and saved.
        ScoreManager.Instance.RandomizeSingleRuleAndSave();
        UpdateRules();

        (_screen as MenuTwistScreen).SubmitButton.onClick.AddListener(OnSubmitButtonPressed);
        base.OnEnter();
    }

    public override void OnExit()
    {
        (_screen as MenuTwistScreen).SubmitButton.onClick.RemoveAllListeners();
        base.OnExit();
    }
	#endregion


	#region EVENTHANDLER

	/// <summary>
	/// Values go to PlayerPrefs through SetString; nothing here calls PersistanceController.Save.
	/// </summary>
	private void OnSubmitButtonPressed()
	{
        // Save data
        PersistanceController.SaveGuestName((_screen as MenuTwistScreen).GuestNameInputField.text);
        PersistanceController.SaveInstructions((_screen as MenuTwistScreen).InstructionsInputField.text);

        // Goes back to first state
        ChangeState(MenuInitialState.STATE_NAME);
    }
    #endregion

    #region PRIVATEMETHODS

    /// <summary>
    /// Each sprite array is indexed by the integer value of the mapped enum, so its order must
    /// follow the enum. With ScoreManager's default rules every value maps to itself, so each slot
    /// shows its own kind. Only the Lines and Polka fills are shown.
    /// </summary>
    private void UpdateRules()
    {
        (_screen as MenuTwistScreen).SquareRelatedImage.sprite = (_screen as MenuTwistScreen).ShapeImages[(int)ScoreManager.Instance.GetRespectiveShape(DynamicShape.Shape.Square)];
        (_screen as MenuTwistScreen).CircleRelatedImage.sprite = (_screen as MenuTwistScreen).ShapeImages[(int)ScoreManager.Instance.GetRespectiveShape(DynamicShape.Shape.Circle)];
        (_screen as MenuTwistScreen).TriangleRelatedImage.sprite = (_screen as MenuTwistScreen).ShapeImages[(int)ScoreManager.Instance.GetRespectiveShape(DynamicShape.Shape.Triangle)];

        (_screen as MenuTwistScreen).LinesRelatedImage.sprite = (_screen as MenuTwistScreen).FillImages[(int)ScoreManager.Instance.GetRespectiveFill(DynamicShape.Fill.Lines)];
        (_screen as MenuTwistScreen).DotsRelatedImage.sprite = (_screen as MenuTwistScreen).FillImages[(int)ScoreManager.Instance.GetRespectiveFill(DynamicShape.Fill.Polka)];

        (_screen as MenuTwistScreen).RedRelatedImage.sprite = (_screen as MenuTwistScreen).ColorImages[(int)ScoreManager.Instance.GetRespectiveColor(DynamicShape.OutlineColor.Red)];
        (_screen as MenuTwistScreen).GreenRelatedImage.sprite = (_screen as MenuTwistScreen).ColorImages[(int)ScoreManager.Instance.GetRespectiveColor(DynamicShape.OutlineColor.Green)];
        (_screen as MenuTwistScreen).BlueRelatedImage.sprite = (_screen as MenuTwistScreen).ColorImages[(int)ScoreManager.Instance.GetRespectiveColor(DynamicShape.OutlineColor.Blue)];
    }
    #endregion
}
