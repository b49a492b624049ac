/*
 * Screen that holds three sprite sets, eight image slots, two input fields and a submit button,
 * and exposes them all through read-only properties. The slots are three shape, two fill and three
 * colour images, the same counts as DynamicShape's three enums.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuTwistScreen : BaseMenuScreen
{
    /// <summary>
    /// The order of the sprites in these arrays is set in the inspector.
    /// </summary>
    [SerializeField] private Sprite[] _shapeImages;
    [SerializeField] private Sprite[] _fillImages;
    [SerializeField] private Sprite[] _colorImages;

    [SerializeField] private Image _squareRelatedImage;
    [SerializeField] private Image _circleRelatedImage;
    [SerializeField] private Image _triangleRelatedImage;
    
    [SerializeField] private Image _linesRelatedImage;
    [SerializeField] private Image _dotsRelatedImage;
    
    [SerializeField] private Image _redRelatedImage;
    [SerializeField] private Image _greenRelatedImage;
    [SerializeField] private Image _blueRelatedImage;
    
    [SerializeField] private InputField _guestNameInputField;
    [SerializeField] private InputField _instructionsInputField;
    [SerializeField] private Button _submitButton;

    /// <summary>
    /// The arrays are returned by reference, so callers can change their elements even though the
    /// properties are read-only.
    /// </summary>
    public Sprite[] ShapeImages => _shapeImages;
    public Sprite[] FillImages => _fillImages;
    public Sprite[] ColorImages => _colorImages;

    public Image SquareRelatedImage => _squareRelatedImage;
    public Image CircleRelatedImage => _circleRelatedImage;
    public Image TriangleRelatedImage => _triangleRelatedImage;
    public Image LinesRelatedImage => _linesRelatedImage;
    public Image DotsRelatedImage => _dotsRelatedImage;
    public Image RedRelatedImage => _redRelatedImage;
    public Image GreenRelatedImage => _greenRelatedImage;
    public Image BlueRelatedImage => _blueRelatedImage;
    /// <summary>
    /// The guest name and instructions fields sit next to the submit button.
    /// </summary>
    public InputField GuestNameInputField => _guestNameInputField;
    public InputField InstructionsInputField => _instructionsInputField;
    public Button SubmitButton => _submitButton;
}
