/*
 * Screen for the initial state, exposing the advance and quit buttons and the guest name text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuInitialScreen : BaseMenuScreen
{
    [SerializeField] private Button _pressToAdvanceButton;
    [SerializeField] private Button _quitGameButton;
    [SerializeField] private Text _guestNameText;

    public Button PressToAdvanceButton => _pressToAdvanceButton;
    public Button QuitGameButton => _quitGameButton;
    public Text GuestNameText => _guestNameText;
}
