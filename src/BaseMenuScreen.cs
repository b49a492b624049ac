/*
 * Base behaviour for menu screens: it shows and hides a content panel, selects a starting button
 * one frame after showing, and holds input closed for a short real-time delay. ShowScreen
 * activates the panel, picks or clears the UI selection, then calls DoInputDelay. Update later
 * opens the input gate once the delay has passed, and subclasses or states read it through
 * CheckingInput. Awake hides the panel so every screen starts hidden until ShowScreen is called.
 */
using Guest_05.Scripts;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BaseMenuScreen : MonoBehaviour
{
    [SerializeField] private GameObject _contentPanel;
    [SerializeField] private Button _backButton;
    [SerializeField] private Button _firstSelected;
    
    /// <summary>
    /// Default delay in seconds between showing a screen and accepting input.
    /// </summary>
    protected const float DELAY_TIME = 0.2f;
    protected bool _screenVisible = false;
    protected bool _checkInput = false;
    protected bool _validateInputDelay = false;
    /// <summary>
    /// Measured in Time.realtimeSinceStartup seconds, so the delay runs even when Time.timeScale is
    /// zero.
    /// </summary>
    protected float _delayEndTime = 0;

    public Button BackButton
    {
        get => _backButton;
    }

    public bool CheckingInput => _checkInput;

    public Button FirstSelected
    {
        get => _firstSelected;
        set => _firstSelected = value;
    }
    
    void Awake()
    {
        if (_contentPanel != null)
        {
            _contentPanel.SetActive(false);
        }
    }

    public virtual void HideScreen()
    {
        if (_contentPanel != null)
        {
            _contentPanel.SetActive(false);
        }

        _screenVisible = false;
    }

    public virtual void ShowScreen()
    {
        if(_contentPanel != null)
        {
            _contentPanel.SetActive(true);
        }

        _screenVisible = true;
        
        if (_firstSelected != null)
        {
            SelectInitialButton();
        }

        else
        {
            // With no first button, the selection is cleared so a button from the previous screen
            // does not stay selected.
            EventSystem.current.SetSelectedGameObject(null);
        }
        
        DoInputDelay(DELAY_TIME);
    }

    public void SelectInitialButton()
    {
        StartCoroutine(SelectInitialButtonWithDelay());
    }

    IEnumerator SelectInitialButtonWithDelay() // selecting a gameObject required a delay
    {
        // Waits one frame before changing the selection.
        yield return null;

        if(_firstSelected != null)
        {
            // Clearing the selection first makes the button be selected afresh even if it was
            // already the selected object.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(_firstSelected.gameObject);
        }
    }

    protected void DoInputDelay(float pDelayTime = DELAY_TIME)
    {
        // Input closes at once and reopens only in Update.
        _checkInput = false;

        // Example: called at realtime 5.0 with the default 0.2, input opens on the first Update at
        // or after 5.2.
        _delayEndTime = Time.realtimeSinceStartup + pDelayTime;
        _validateInputDelay = true;
    }

    protected virtual void Update()
    {
        if (_validateInputDelay)
        {
            if (Time.realtimeSinceStartup >= _delayEndTime)
            {
                _checkInput = true;
                _validateInputDelay = false;
            }
        }
    }
}
