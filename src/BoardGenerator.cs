/*
 * Lays out a square grid of prefab copies centred on this object, filling rows left to right from
 * the top row down. Every copy is recorded so ClearBoard can destroy the whole grid before the
 * next GenerateBoard or when a caller asks.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoardGenerator : MonoBehaviour
{
    [SerializeField] private GameObject _shapePrefab;
    [SerializeField] private int _sideLength;
    [SerializeField] private float _objectSideLength;
    [SerializeField] private float _paddingLength;
    /// <summary>
    /// May hold null entries if a tile was destroyed elsewhere; ClearBoard skips those.
    /// </summary>
    private List<GameObject> _createdObjects;

    void Awake()
    {
        if (_createdObjects == null)
        {
            _createdObjects = new List<GameObject>();
        }
    }

    public int GetNumberElements()
    {
        // Tile count of a full board, e.g. a side length of 4 gives 16.
        return _sideLength * _sideLength;
    }

    public void GenerateBoard()
    {
        // Clears first so repeated calls replace the board instead of stacking a second grid.
        ClearBoard();
        
        float startX = GetInitialX();
        float startY = GetInitialY();
        float tempX = startX;
        float tempY = startY;
        
        for (int y = 0; y < _sideLength; y++)
        {
            for (int x = 0; x < _sideLength; x++)
            {
                GameObject tempObj = Instantiate(_shapePrefab);
                _createdObjects.Add(tempObj);
                // Tiles are children of the generator, but their position is set in world space.
                tempObj.transform.parent = transform;
                tempObj.transform.position = new Vector3(tempX, tempY, transform.position.z);
                tempX += _paddingLength + _objectSideLength;
            }
            tempX = startX;
            // Each new row starts back at the left edge and one tile plus padding lower.
            tempY -= _paddingLength + _objectSideLength;
        }
    }

    public void ClearBoard()
    {
        if (_createdObjects == null)
        {
            // Creates the list lazily in case ClearBoard runs before Awake.
            _createdObjects = new List<GameObject>();
        }
        
        for (int i = 0; i < _createdObjects.Count; i++)
        {
            if (_createdObjects[i] != null)
            {
                Destroy(_createdObjects[i]);
            }
        }
        _createdObjects.Clear();
    }

    /// <summary>
    /// Returns the centre x of the leftmost column. The variable named halfTotalDistance holds the
    /// full width: for side 3, tile 1 and padding 0.5 it is 3 + 1 = 4, so with the centre at 0
    /// startX = -2 + 0.5 = -1.5, and the columns sit at -1.5, 0 and 1.5.
    /// </summary>
    private float GetInitialX()
    {
        float startX = 0f;
        
        //get center x position of the generator
        float centerX = transform.position.x;
        //calculate the distance covered by the generation
        float halfTotalDistance = (_sideLength * _objectSideLength) + ((_sideLength - 1) * _paddingLength);
        
        //start of the distance
        startX = (centerX - (halfTotalDistance / 2)) + _objectSideLength/2f;

        return startX;
    }
    
    /// <summary>
    /// Same span as GetInitialX, mirrored so the first row is the top one: for the same numbers,
    /// startY = 2 - 0.5 = 1.5.
    /// </summary>
    private float GetInitialY()
    {
        float startY = 0f;
        
        //get center y position of the generator
        float centerY = transform.position.y;
        //calculate the distance covered by the generation
        float halfTotalDistance = (_sideLength * _objectSideLength) + ((_sideLength - 1) * _paddingLength);
        
        //start of the distance
        startY = (centerY + (halfTotalDistance / 2)) - _objectSideLength/2f;

        return startY;
    }
    
}
