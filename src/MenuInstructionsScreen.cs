/*
 * Screen for the instructions state, exposing the advance button, the guest name text and the
 * instructions text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuInstructionsScreen : BaseMenuScreen
{
    [SerializeField] private Button _pressToAdvanceButton;
    [SerializeField] private Text _guestNameText;
    [SerializeField] private Text _instructionsText;
    
    public Button PressToAdvanceButton => _pressToAdvanceButton;
    public Text GuestNameText => _guestNameText;
    public Text InstructionsText => _instructionsText;
}
