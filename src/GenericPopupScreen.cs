/*
 * Keeps one popup alive across scenes that shows a message with either Yes/No or Ok buttons. Each
 * Show method first calls Enter, which raises the shared MainMenuController.FRONT_INDEX counter
 * and uses it as this canvas's sorting order. Enter also clears old callbacks, and only then are
 * the new ones stored. Each button handler calls Hide, which gives the index step back, and then
 * runs its stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Guest_05.Scripts;

public class GenericPopupScreen : MonoBehaviour
{
    private static GenericPopupScreen _instance;

    [SerializeField] private GameObject _container;
    [SerializeField] private Image _background;
    [SerializeField] private Text _popupMessageText;
    [SerializeField] private Button _yesButton;
    [SerializeField] private Button _noButton;
    [SerializeField] private Button _okButton;

    /// <summary>
    /// Awake reads the Canvas from this same GameObject.
    /// </summary>
    private Canvas _canvas;

    private Action _onYesButtonPressed = null;
    private Action _onNoButtonPressed = null;
    private Action _onOkButtonPressed = null;

    private bool _visible = false;

    public static GenericPopupScreen Instance
    {
        get => _instance;
    }

    public bool Visible
    {
        get => _visible;
    }

    void Awake()
    {
        // Only the first popup lasts across scenes; a copy from a later load destroys itself.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;

        DontDestroyOnLoad(gameObject);

        _container.SetActive(false);

        _canvas = gameObject.GetComponent<Canvas>();
        // Starts low; Enter replaces this with FRONT_INDEX.
        _canvas.sortingOrder = 1;
        
        _yesButton.onClick.AddListener(OnYesButtonPressed);
        _noButton.onClick.AddListener(OnNoButtonPressed);
        _okButton.onClick.AddListener(OnOkButtonPressed);
    }
    
    public void ShowYesNoPopUp(string pMessage, bool noButtonAsDefault = true, bool showBackground = true, Action pOnYesButtonPressed = null, Action pOnNoButtonPressed = null)
    {
        // Enter clears every callback, so the new callbacks must be stored after it, not before.
        Enter();

        _popupMessageText.text = pMessage;
        _onYesButtonPressed = pOnYesButtonPressed;
        _onNoButtonPressed = pOnNoButtonPressed;
        
        // All three buttons are hidden first, and then only this popup's pair is shown.
        HideAllButtons();
        _background.enabled = showBackground;
        _yesButton.gameObject.SetActive(true);
        _noButton.gameObject.SetActive(true);

        // Chooses which button holds the selection on open; by default it is No.
        if (noButtonAsDefault)
        {
            SelectInitialButton(_noButton.gameObject);
        }
        
        else
        {
            SelectInitialButton(_yesButton.gameObject);
        }
    }

    public void ShowOkPopUp(string pMessage, bool showBackground = true, Action pOnOkButtonPressed = null)
    {
        Enter();
        
        _popupMessageText.text = pMessage;
        _onOkButtonPressed = pOnOkButtonPressed;
        
        HideAllButtons();
        _background.enabled = showBackground;
        // Unlike the Yes/No popup, no button is selected here.
        _okButton.gameObject.SetActive(true);
    }

    void HideAllButtons()
    {
        _yesButton.gameObject.SetActive(false);
        _noButton.gameObject.SetActive(false);
        _okButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opening the hidden popup bumps the shared front index so the popup draws on top; Hide gives
    /// back that step.
    /// </summary>
    public void Enter()
    {
        // Guarded so showing the popup while it is visible does not raise the shared index again.
        if (!_visible)
        {
            MainMenuController.FRONT_INDEX++;
        }
        _visible = true;
        _canvas.sortingOrder = MainMenuController.FRONT_INDEX;
        // Always enabled here; both Show methods then set it again from their showBackground
        // argument.
        _background.enabled = true;

        _onNoButtonPressed = null;
        _onYesButtonPressed = null;
        _onOkButtonPressed = null;

        _container.SetActive(true);
    }
    
    /// <summary>
    /// The decrement only happens while visible, so a second Hide does not lower the index twice;
    /// e.g. 10 becomes 11 on Enter and returns to 10 on Hide.
    /// </summary>
    public void Hide()
    {
        if (_visible)
        {
            MainMenuController.FRONT_INDEX--;
        }
        _canvas.sortingOrder = MainMenuController.FRONT_INDEX;
        _visible = false;
        _container.SetActive(false);
    }
    
    public void SelectInitialButton(GameObject pButton)
    {
        StartCoroutine(SelectInitialButtonWithDelay(pButton));
    }
    
    IEnumerator SelectInitialButtonWithDelay(GameObject pButton)
    {
        // Waits one frame before selecting the button.
        yield return null;

        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(pButton);
    }

    public void OnYesButtonPressed()
    {
        // Hiding before the callback lets the callback open another popup: its Enter sees _visible
        // false, raises the index, and the popup stays shown.
        Hide();
        if (_onYesButtonPressed != null)
        {
            _onYesButtonPressed();
        }
    }

    public void OnNoButtonPressed()
    {
        Hide();
        if (_onNoButtonPressed != null)
        {
            _onNoButtonPressed();
        }
    }

    public void OnOkButtonPressed()
    {
        Hide();
        if (_onOkButtonPressed != null)
        {
            _onOkButtonPressed();
        }
    }
}
