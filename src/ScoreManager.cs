/*
 * Scene-wide singleton that holds the matching rules and the running score. Each rule set is a
 * digit string read in pairs: for an enum value k, the digit at position 2k+1 names the value it
 * must be matched with, so the default "001122" maps every value to itself. RegisterConnection
 * scores each drawn connection on shape, fill and color, destroys the pair and its line, and moves
 * the menu to the score state once half the board's elements are used. ResetScore loads the rules
 * from PlayerPrefs, and RandomizeSingleRuleAndSave changes one digit and stores the strings back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static int NUMBER_OF_SHAPES = 3;
    public static int NUMBER_OF_FILLS = 2;
    public static int NUMBER_OF_COLORS = 3;

    static ScoreManager _instance;
    public static ScoreManager Instance { get { return _instance; } }

    private enum ResultType
    {
        None,
        Good,
        Bad,
    }

    private const string DEFAULT_SHAPE_RULES = "001122";
    private const string DEFAULT_FILL_RULES = "0011";
    private const string DEFAULT_COLOR_RULES = "001122";

    private const string SHAPE_RULES_KEY = "ShapeRules";
    private const string FILL_RULES_KEY = "FillRules";
    private const string COLOR_RULES_KEY = "ColorRules";

    [SerializeField] private Text _correctMatchesText;
    [SerializeField] private Text _incorrectMatchesText;

    [SerializeField] private BoardGenerator _boardGenerator;

    private int _correctMatches;
    private int _incorrectMatches;
    private int _matchesDone = 0;

    /// <summary>
    /// Empty until ResetScore loads them; evaluation, the GetRespective methods and randomization
    /// index into these strings and throw while they are empty.
    /// </summary>
    private string _currentShapeRules = "";
    private string _currentFillRules = "";
    private string _currentColorRules = "";

    /// <summary>
    /// The first instance becomes Instance; any later one destroys its whole GameObject.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
       
    }

    /// <summary>
    /// Reloading here makes a rule change saved by the menu take effect for the next round.
    /// </summary>
    public void ResetScore()
    {
        RefreshSavedRules();

        _matchesDone = 0;
        _correctMatches = 0;
        _incorrectMatches = 0;
    }

    public int GetScorePercent()
    {
        int result = 0;

        // Zero connections give 0. Example: 7 correct and 2 incorrect give 7/9 * 100 = 77.8,
        // rounded to 78.
        if ((_correctMatches + _incorrectMatches) > 0)
        {
            result = Mathf.RoundToInt((_correctMatches * 1.0f / (_correctMatches + _incorrectMatches)) * 100);
        }

        return result;
    }

    /// <summary>
    /// Each connection adds three verdicts; with matching shape and color but a wrong fill it
    /// counts 2 correct and 1 incorrect. The lookup uses the first shape's value as key, so with
    /// non-symmetric rules the order of the drag matters.
    /// </summary>
    public void RegisterConnection(DynamicShape pShapeOne, DynamicShape pShapeTwo, LineConnector pLine)
    {
        int correctGuesses = 0;
        int incorrectGuesses = 0;

        // Shape
        if (EvaluateShape(pShapeOne.ShapeType, pShapeTwo.ShapeType) == ResultType.Good)
            correctGuesses++;
        else
            incorrectGuesses++;

        // Fill
        if (EvaluateFill(pShapeOne.FillType, pShapeTwo.FillType) == ResultType.Good)
            correctGuesses++;
        else
            incorrectGuesses++;

        // Color
        if (EvaluateColor(pShapeOne.ColorType, pShapeTwo.ColorType) == ResultType.Good)
            correctGuesses++;
        else
            incorrectGuesses++;

        HandleScore(correctGuesses, incorrectGuesses);

        // Delete objects
        Destroy(pShapeOne.gameObject);
        Destroy(pShapeTwo.gameObject);
        Destroy(pLine.gameObject);

        _matchesDone++;

        // Integer division: a board of 12 elements ends the round after 6 connections, and one of
        // 13 also after 6.
        if (_matchesDone >= (_boardGenerator.GetNumberElements() / 2))
        {
            MainMenuController.Instance.ChangeState(MenuScoreState.STATE_NAME);
        }
    }

    /// <summary>
    /// Totals accumulate, but the two texts show only this connection's counts.
    /// </summary>
    void HandleScore(int pCorrect, int pIncorrect)
    {
        _correctMatches += pCorrect;
        _incorrectMatches += pIncorrect;

        _correctMatchesText.text = pCorrect.ToString();
        _incorrectMatchesText.text = pIncorrect.ToString();
    }

    ResultType EvaluateShape(DynamicShape.Shape pShapeOne, DynamicShape.Shape pShapeTwo)
    {
        // Example with "001122": a first shape of value 1 reads position 3, digit 1, so only a
        // second shape of value 1 is Good. Even positions are never read.
        int basePosition = (int)pShapeOne * 2;
        string ruleOne = _currentShapeRules.Substring(basePosition + 1, 1);
        int ruleNumber = int.Parse(ruleOne);

        if (ruleNumber == (int)pShapeTwo)
            return ResultType.Good;
        else
            return ResultType.Bad;
    }

    ResultType EvaluateFill(DynamicShape.Fill pFillOne, DynamicShape.Fill pFillTwo)
    {
        int basePosition = (int)pFillOne * 2;
        string ruleOne = _currentFillRules.Substring(basePosition + 1, 1);
        int ruleNumber = int.Parse(ruleOne);

        if (ruleNumber == (int)pFillTwo)
            return ResultType.Good;
        else
            return ResultType.Bad;
    }

    ResultType EvaluateColor(DynamicShape.OutlineColor pColorOne, DynamicShape.OutlineColor pColorTwo)
    {
        int basePosition = (int)pColorOne * 2;
        string ruleOne = _currentColorRules.Substring(basePosition + 1, 1);
        int ruleNumber = int.Parse(ruleOne);

        if (ruleNumber == (int)pColorTwo)
            return ResultType.Good;
        else
            return ResultType.Bad;
    }

    private void RefreshSavedRules()
    {
        _currentShapeRules = GetCurrentShapeRules();
        _currentFillRules = GetCurrentFillRules();
        _currentColorRules = GetCurrentColorRules();
    }

    private string GetCurrentShapeRules()
    {
        return PersistanceController.GetStringValue(SHAPE_RULES_KEY, DEFAULT_SHAPE_RULES);
    }

    private string GetCurrentFillRules()
    {
        return PersistanceController.GetStringValue(FILL_RULES_KEY, DEFAULT_FILL_RULES);
    }

    private string GetCurrentColorRules()
    {
		return PersistanceController.GetStringValue(COLOR_RULES_KEY, DEFAULT_COLOR_RULES);
    }


    #region RANDOMIZATION
    public void RandomizeSingleRuleAndSave()
    {
        PrintRules();
		RandomizeSingleRule();
		PrintRules();
        SaveRules();
    }

    private void PrintRules()
    {
        Debug.Log("_currentShapeRules: " + _currentShapeRules);
        Debug.Log("_currentFillRules: " + _currentFillRules);
        Debug.Log("_currentColorRules: " + _currentColorRules);
    }

    private void RandomizeSingleRule()
    {
        // Random.Range with integers excludes the maximum, so this picks 0, 1 or 2, and the slot
        // and new value below stay within each enum's count.
        int selectedRule = Random.Range(0, 3); // Either shape, fill or color
        if (selectedRule == 0) // Shape
        {
            int ruleAffected = (Random.Range(0, NUMBER_OF_SHAPES) * 2) + 1; // Insert the shape [rule]
            int newValue = Random.Range(0, NUMBER_OF_SHAPES);

            // Change index
            _currentShapeRules = ChangeCharInString(_currentShapeRules, ruleAffected, char.Parse(newValue.ToString()));
        }
        else if (selectedRule == 1) // Fill
        {
			int ruleAffected = (Random.Range(0, NUMBER_OF_FILLS) * 2) + 1; // Insert the fill [rule]
			int newValue = Random.Range(0, NUMBER_OF_FILLS);

			// Change index
			_currentFillRules = ChangeCharInString(_currentFillRules, ruleAffected, char.Parse(newValue.ToString()));
        }
		else if (selectedRule == 2) // Color
		{
			// The new digit may equal the old one, which leaves the rules unchanged. Example:
			// choosing slot 1 and value 0 turns "001122" into "001022", so color 1 must then be
			// matched with color 0.
			int ruleAffected = (Random.Range(0, NUMBER_OF_COLORS) * 2) + 1; // Insert the color [rule]
			int newValue = Random.Range(0, NUMBER_OF_COLORS);

			// Change index
			_currentColorRules = ChangeCharInString(_currentColorRules, ruleAffected, char.Parse(newValue.ToString()));
		}
    }

    /// <summary>
    /// Replaces one character; the position must lie inside the string.
    /// </summary>
    private string ChangeCharInString(string pOriginal, int pPositionToChange, char pInsertedChar)
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder(pOriginal);
        sb[pPositionToChange] = pInsertedChar;
        return sb.ToString();
    }

    /// <summary>
    /// Values are set in PlayerPrefs only; PersistanceController.Save is not called here.
    /// </summary>
    private void SaveRules()
    {
        PersistanceController.SaveItem(SHAPE_RULES_KEY, _currentShapeRules);
        PersistanceController.SaveItem(FILL_RULES_KEY, _currentFillRules);
        PersistanceController.SaveItem(COLOR_RULES_KEY, _currentColorRules);
    }
    #endregion

    #region GET_RESPECTIVE

    /// <summary>
    /// Same lookup as EvaluateShape, but it returns the partner value instead of comparing;
    /// MenuTwistState uses these to pick its images.
    /// </summary>
    public DynamicShape.Shape GetRespectiveShape(DynamicShape.Shape pShape)
    {
        int basePosition = (int)pShape * 2;
        string ruleOne = _currentShapeRules.Substring(basePosition + 1, 1);
        int ruleNumber = int.Parse(ruleOne);

        return (DynamicShape.Shape)ruleNumber;
    }

    public DynamicShape.Fill GetRespectiveFill(DynamicShape.Fill pFill)
    {
        int basePosition = (int)pFill * 2;
        string ruleOne = _currentFillRules.Substring(basePosition + 1, 1);
        int ruleNumber = int.Parse(ruleOne);

        return (DynamicShape.Fill)ruleNumber;
    }

    public DynamicShape.OutlineColor GetRespectiveColor(DynamicShape.OutlineColor pColor)
    {
        int basePosition = (int)pColor * 2;
        string ruleOne = _currentColorRules.Substring(basePosition + 1, 1);
        int ruleNumber = int.Parse(ruleOne);

        return (DynamicShape.OutlineColor)ruleNumber;
    }
    #endregion
}
