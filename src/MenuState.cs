/*
 * Base for every main-menu state: it finds its screen through LoadState during construction, shows
 * the screen and hooks the back button on entry, hides it and unhooks it on exit, and forwards
 * transitions to the owning MainMenuController. Scene loading runs as a coroutine on the parent
 * machine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuState : PCStateSimple
{
    #region PUBLIC_FIELDS
    public static bool audioEnabled = true;
    #endregion

    #region PROTECTED_FIELDS
    protected BaseMenuScreen _screen;

	#endregion

	#region CONSTRUCTOR
	/// <summary>
	/// LoadState is virtual and called here, so a subclass override runs before that subclass's own
	/// constructor body.
	/// </summary>
	public MenuState(MainMenuController pController):base(pController)
	{
		LoadState();
	}
	#endregion

	#region OVERRIDES
	public override void OnEnter()
	{
        if (_screen != null)
        {
            if (_screen.BackButton != null)
                _screen.BackButton.onClick.AddListener(OnBackButtonPressed);

            _screen.ShowScreen();
        }

		base.OnEnter();
	}

	/// <summary>
	/// Clears every back-button listener, not just the one added in OnEnter.
	/// </summary>
	public override void OnExit()
	{
        if (_screen != null)
        {
            if (_screen.BackButton != null)
                _screen.BackButton.onClick.RemoveAllListeners();

            _screen.HideScreen();
        }

        base.OnExit();
	}

	public override void OnExecute()
	{
		base.OnExecute();
	}
	#endregion

	#region VIRTUALMETHODS
	protected virtual void OnBackButtonPressed()
	{
		(_parentMachine as MainMenuController).GoToBackState();
	}

    public void LoadScene(string pScene, System.Action onSceneLoaded = null)
    {
        // When the scene is already open and a callback is given, the callback runs at once and no
        // load starts; otherwise the scene is loaded asynchronously.
        for (var i = 0; i != SceneManager.sceneCount; i++)
        {
            if (SceneManager.GetSceneAt(i).name == pScene)
            {
                // Current scene already loaded, just call the callback
                if (onSceneLoaded != null)
                {
                    onSceneLoaded();
                    return;
                }
            }
		}
		_parentMachine.StartCoroutine(LoadSceneRoutine(pScene, onSceneLoaded));
		
	}

	/// <summary>
	/// Checks the async load once per frame end and calls the callback only after it finishes.
	/// </summary>
	IEnumerator LoadSceneRoutine(string pScene, System.Action onSceneLoaded = null)
	{
		var sceneAsync = SceneManager.LoadSceneAsync(pScene);
		while (sceneAsync.isDone == false)
		{
			yield return new WaitForEndOfFrame();
		}

		if (onSceneLoaded != null)
            onSceneLoaded();
	}

    public virtual void LoadState()
    {

    }
    #endregion

    protected void ChangeState(string pNewState, bool pGoingBack = false)
    {
        (_parentMachine as MainMenuController).ChangeState(pNewState, pGoingBack);
    }
}
