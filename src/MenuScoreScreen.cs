/*
 * Screen for the score state, exposing the advance button, the score percent text and the guest
 * name text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScoreScreen : BaseMenuScreen
{
    [SerializeField] private Button _pressToAdvanceButton;
    [SerializeField] private Text _scorePercentText;
    [SerializeField] private Text _guestNameText;
    
    public Button PressToAdvanceButton => _pressToAdvanceButton;
    public Text ScorePercentText => _scorePercentText;
    public Text GuestNameText => _guestNameText;
}
