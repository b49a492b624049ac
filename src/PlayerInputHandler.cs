/*
 * Lets the player join two shapes by dragging: pressing the left button over a clickable shape
 * spawns a line from it that follows the mouse, and releasing over another clickable shape pins
 * the line and passes both shapes and the line to ScoreManager. A release anywhere else makes the
 * first shape clickable again and destroys the line. _holdingClick pairs each press with one
 * release.
 */
using UnityEngine;

public class PlayerInputHandler : MonoBehaviour
{
    [SerializeField] private GameObject _linePrefab;
    private LineConnector _currentLine;

    private DynamicShape _initialShape;
    private DynamicShape _finalShape;

    private bool _holdingClick = false;

    void Start()
    {

    }

    void Update()
    {
        // Mouse 1 down
		if (Input.GetMouseButtonDown(0))
		{
            if (!_holdingClick)
            {
                _holdingClick = true;

			    SetInitial(GetDynamicShapeUnderMouse());
            }
		}

        // Mouse 1 released
      if (Input.GetMouseButtonUp(0))
      {
            if (_holdingClick)
            {
                _holdingClick = false;

                SetFinal(GetDynamicShapeUnderMouse());
            }
      }
    }

    private void SetInitial(DynamicShape pShape)
    {
        if (pShape != null)
        {
            _initialShape = pShape;
            // Marking the start shape unclickable makes the release raycast skip it, so a shape
            // cannot be joined to itself.
            _initialShape.IsClickable = false;

            _currentLine = Instantiate(_linePrefab).GetComponent<LineConnector>();
            _currentLine.SetPositionA(_initialShape.transform);
            _currentLine.SetEndIsMouse(true);
        }
    }

    private void SetFinal(DynamicShape pShape)
    {
        if (pShape != null && _currentLine != null)
        {
            _finalShape = pShape;
            _finalShape.IsClickable = false;

            _currentLine.SetPositionB(_finalShape.transform);
            _currentLine.SetEndIsMouse(false);

            // Register and delete after
            ScoreManager.Instance.RegisterConnection(_initialShape, _finalShape, _currentLine);

            // ScoreManager destroys these objects, so the references are dropped here.
            _initialShape = null;
            _finalShape = null;
            _currentLine = null;
        }
        else
        {
            // No properly connected
            if (_initialShape != null)
            {
                _initialShape.IsClickable = true;

                if (_currentLine != null)
                {
                    Destroy(_currentLine.gameObject);
                    _currentLine = null;
                }
            }
        }
    }

    DynamicShape GetDynamicShapeUnderMouse()
    {
        DynamicShape result = null;

		// Needs a camera tagged MainCamera; returns the first hit in the RaycastAll result that
		// carries a clickable DynamicShape, or null.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit2D[] multipleCastPoints = Physics2D.RaycastAll(ray.origin, ray.direction);
        for (var i = 0; i < multipleCastPoints.Length; i++)
        {
            
            DynamicShape dynamicShape = multipleCastPoints[i].collider.gameObject.GetComponent<DynamicShape>();
			if (dynamicShape != null)
			{
                if (dynamicShape.IsClickable)
                {
                    result = dynamicShape;
                    break;
                }
			}

        }

        return result;
    }
}
