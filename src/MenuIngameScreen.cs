/*
 * Screen for the in-game state, exposing the guest name text, the instructions text and the board
 * generator, which MenuIngameState fills and drives.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuIngameScreen : BaseMenuScreen
{
    [SerializeField] private Text _guestNameText;
    [SerializeField] private Text _instructionsText;
    [SerializeField] private BoardGenerator _boardGenerator;
    
    public Text GuestNameText => _guestNameText;
    public Text InstructionsText => _instructionsText;
    public BoardGenerator BoardGenerator => _boardGenerator;
}
