/*
 * Drives the Menus scene through the player and checks the menu state machine. The tests cover
 * advancing and going back on its stack, the refused back step once the stack is empty, the
 * generic popup drawn in front of the screens and calling back its buttons, reloading Menus from
 * another scene with the same controller, and the editor menu items that clear the saved name and
 * rules.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void BackReturnsToTitleAndEmptyStackStaysPut()
    {
        Player.Load("Menus");
        Do("wait 1", "click Advance");
        MainMenuController.Instance.PrintStack();
        Assert.Contains("1 - MenuInitialState -> ", Output);

        Do("click Back");
        Assert.Contains("Text GuestName: and: No one", Screen);
        // With the stack emptied by Back, going back again only logs that there is no state to
        // move to. The screen after it still shows the Quit button.
        MainMenuController.Instance.GoToBackState();
        Assert.Contains("Cannot make transition. State:  does not exist.", Output);
        Do("wait 0.1");
        Assert.Contains("Button Quit", Screen);
    }

    [Fact]
    public void PopupShowsOverScreensAndEachButtonCallsBack()
    {
        Player.Load("Menus");
        Do("wait 1");
        string pressed = "";
        Canvas canvas = GenericPopupScreen.Instance.GetComponent<Canvas>();
        GenericPopupScreen.Instance.ShowYesNoPopUp("Sure?", pOnYesButtonPressed: () => pressed += "yes", pOnNoButtonPressed: () => pressed += "no");
        Do("wait 0.1");
        Assert.Contains("Text Message: Sure?", Screen);
        Assert.Contains("Button No (selected)", Screen);
        Assert.Contains("Button Yes", Screen);
        Assert.DoesNotContain("Button Ok", Screen);
        // While the popup shows, its canvas is sorted above 10, the controller's front index. It
        // drops back to 10 once a button closes the popup.
        Assert.True(canvas.sortingOrder > 10);

        Do("click Yes");
        Assert.Equal("yes", pressed);
        Assert.DoesNotContain("Sure?", Screen);
        Assert.Equal(10, canvas.sortingOrder);

        GenericPopupScreen.Instance.ShowOkPopUp("Done", false, () => pressed += ", ok");
        Do("wait 0.1");
        Assert.Contains("Button Ok", Screen);
        Assert.DoesNotContain("Popup Background", Screen);
        Do("click Ok");
        Assert.Equal("yes, ok", pressed);
        Assert.Equal(10, MainMenuController.FRONT_INDEX);
    }

    [Fact]
    public void ChangeToMenusReloadsMenusAndStatesFindNewScreens()
    {
        Player.Load("Menus");
        Do("wait 1");
        MainMenuController controller = MainMenuController.Instance;
        bool called = false;
        controller.ChangeToMenus(() => called = true);
        // Menus is already loaded, so the callback runs at once, before any frame.
        Assert.True(called);

        SceneManager.LoadSceneAsync(Guest_05.Scripts.Game.BASICS_SCENE);
        Do("wait 0.1");
        Assert.StartsWith("== Basics", Screen);
        // From Basics the reload takes frames. The controller found afterwards is the same object,
        // and its states then reach the new scene's instructions screen.
        controller.ChangeToMenus(controller.RestartMachine);
        Do("wait 0.1");
        Assert.StartsWith("== Menus", Screen);
        Assert.Same(controller, MainMenuController.Instance);

        controller.ChangeState(MenuInstructionsState.STATE_NAME);
        Do("wait 0.1");
        Assert.Contains("Text Instructions: Match shape. Match color. Match pattern.", Screen);
    }

    [Theory]
    [InlineData("GenUtils/Clear PlayerPrefs")]
    [InlineData("Invasion/Clear PlayerPrefs")]
    public void MenuItemClearsSavedNameAndRules(string pPath)
    {
        Player.Load("Menus");
        PersistanceController.SaveGuestName("Alice");
        PlayerPrefs.SetString("ShapeRules", "021122");
        PlayerPrefs.Save();

        Run(Array.Empty<string>(), "wait 1", "menu " + pPath);
        Assert.Contains("and: Alice", Output);
        Run(Array.Empty<string>(), "wait 1");
        Assert.Contains("Text GuestName: and: No one", Screen);
        Assert.False(PlayerPrefs.HasKey("ShapeRules"));
    }
}
