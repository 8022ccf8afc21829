/*
 * Drives the menus from scene 0 through Play, FreeMode and the first card, then checks that the
 * menu is gone and gameplay has started.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void MenuButtonsLeadFromTheMainMenuIntoTheGame()
    {
        LoadScene(0);
        Find<MainMenu>("Main Menu").MainMenuButtonPress("Play");
        Run(0.1f);
        Find<MainMenu>("ModeSelection").MainMenuButtonPress("FreeMode");
        Run(0.1f);
        Find<PlayerSelctionSystem>("Cards").OnButtonPress("Card1");
        // The card press gets a longer wait than the menu presses before the final checks run.
        Run(1.5f);

        Assert.Null(Find("Main Menu"));
        Assert.NotNull(Player);
        Assert.NotNull(Find("InGameHud"));
        Assert.Equal(GameManager.GameState.GamePlay, Game.GetCurrentGameState());
    }
}
