using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the chosen mode and career level across scenes, and the state of play.
/// </summary>
public class GameManager : SingletonForScripts<GameManager>
{
    /// <summary>
    /// FreePlay and QuestMode are other names of the free mode.
    /// </summary>
    public enum GameMode
    {
        FreeMode = 0,
        CareerMode = 1,
        FreePlay = FreeMode,
        QuestMode = FreeMode
    }

    public enum GameState
    {
        Menu,
        GamePlay
    }

    public GameMode CurrentModeSelected;
    public int CurrentCareerLevel;
    GameState currentGameState;

    public GameState GetCurrentGameState()
    {
        return currentGameState;
    }

    public void SetGameState(GameState state)
    {
        currentGameState = state;
    }

    public void LoadLevel(int index)
    {
        SceneManager.LoadScene(index);
    }

    public void OnHomeButtonPress(int index)
    {
        Time.timeScale = 1;
        SetGameState(GameState.Menu);
        SceneManager.LoadScene(index);
    }

    /// <summary>
    /// Gives the player the stats of its level and points, with Evolve's formulas, and marks the
    /// first game as made so the next start loads the saved pack and quests.
    /// </summary>
    public void LoadDataAfterUserPrefLoad()
    {
        Controller player = GameObject.FindWithTag("Player").GetComponent<Controller>();
        player.setHealth(Constants.IncresePlayerHealthBy[UserPrefs.CurrentLevel]);
        player.setDamageAmount(Constants.PlayerMakeDamage * (UserPrefs.CurrentLevel + 1 + (UserPrefs.dexterity - 4)));
        player.setSpeed(Constants.PlayerRunSpeed * (UserPrefs.CurrentLevel + 1 + (UserPrefs.Agility - 4)));
        UserPrefs.FirstTimeGameRun = true;
        UserPrefs.Save();
    }

    /// <summary>
    /// The HUD shows each bought special attack, and the lock button of each other one.
    /// </summary>
    public void SpecialAttackButtons()
    {
        ShowSpecialAttack("PowerAttack", UserPrefs.PowerAttack);
        ShowSpecialAttack("ElectricAttack", UserPrefs.ElectricAttack);
    }

    void ShowSpecialAttack(string button, bool bought)
    {
        UIReferenceManager hud = SingletonForScripts<UIReferenceManager>.Instance;
        hud.GetButtonReferance(button).SetActive(bought);
        hud.GetButtonReferance(button + "Lock").SetActive(!bought);
    }
}
