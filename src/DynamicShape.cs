/*
 * Draws one board tile as a shape with a fill and a coloured outline, using two sprite renderers.
 * Start can randomize the three settings, then picks both sprites by index arithmetic from flat
 * arrays. RefreshVisuals reapplies the sprites after the settings change.
 */
using UnityEngine;
using Guest_05.Scripts;

public class DynamicShape : MonoBehaviour
{
    /// <summary>
    /// These counts must match the enum member counts, because the random rolls and the sprite
    /// index arithmetic both use them.
    /// </summary>
    public static int NUMBER_OF_SHAPES = 3;
    public static int NUMBER_OF_FILLS = 2;
    public static int NUMBER_OF_COLORS = 3;
    public enum Shape{Square, Circle, Triangle}
    public enum Fill{Lines, Polka}
    public enum OutlineColor{Red, Green, Blue}

    [SerializeField] private SpriteRenderer _borderImage;
    [SerializeField] private SpriteRenderer _centerImage;
    /// <summary>
    /// Needs at least NUMBER_OF_SHAPES * NUMBER_OF_COLORS = 9 sprites; the highest index is 2 * 3 +
    /// 2 = 8.
    /// </summary>
    [SerializeField] private Sprite[] _borderSprites;
    /// <summary>
    /// Needs at least NUMBER_OF_SHAPES * NUMBER_OF_FILLS = 6 sprites.
    /// </summary>
    [SerializeField] private Sprite[] _centerSprites;

    [SerializeField] private Shape _shape;
    [SerializeField] private Fill _fill;
    [SerializeField] private OutlineColor _outlineColor;

    [SerializeField] private bool _random = false;

    private bool _isClickable = true;    

    public Shape ShapeType => _shape;
    public Fill FillType => _fill;
    public OutlineColor ColorType => _outlineColor;

    public bool IsClickable
    {
        get => _isClickable;
        set => _isClickable = value;
    }
    
    // Start is called before the first frame update
    void Start()
    {
        if (_random)
        {
            RandomizeSettings();
        }

        SetCorrectVisuals();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void RandomizeSettings()
    {
        // The integer Random.Range excludes its upper bound, so this yields 0 to 2.
        _shape = (Shape)Random.Range(0, NUMBER_OF_SHAPES);
        _fill = (Fill)Random.Range(0, NUMBER_OF_FILLS);
        _outlineColor = (OutlineColor)Random.Range(0, NUMBER_OF_COLORS);
    }

    public void RefreshVisuals()
    {
        SetCorrectVisuals();
    }

    private void SetCorrectVisuals()
    {
        // Border sprites are laid out in blocks of three colours per shape.
        _borderImage.sprite = _borderSprites[((int)_shape * NUMBER_OF_COLORS) + (int)_outlineColor];
        // Example: Circle (1) with Polka (1) uses centre sprite 1 * 2 + 1 = 3.
        _centerImage.sprite = _centerSprites[((int)_shape * NUMBER_OF_FILLS) + (int)_fill];
    }
}
