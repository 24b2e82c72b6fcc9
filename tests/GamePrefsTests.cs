/*
 * Checks that GamePrefs stores under an underscore-prefixed PlayerPrefs key, ties its saved keys
 * to persistentDataPath, and stays apart from unprefixed PlayerPrefs keys except under DeleteAll.
 */
using UnityEngine;
using Xunit;

public class GamePrefsTests : EngineFixture
{
    [Fact]
    public void PrefixedPrefsPersistAndDeleteAllClearsEverything()
    {
        GamePrefs.SetInt("level", 3);
        GamePrefs.SetFloat("volume", 0.5f);
        GamePrefs.SetString("name", "hero");
        PlayerPrefs.SetInt("level", 9);
        GamePrefs.Save();
        string path = Application.persistentDataPath;
        // Pointing persistentDataPath elsewhere hides the saved key, so the prefs belong to that
        // folder.
        Application.persistentDataPath = path + "-other";
        Assert.False(GamePrefs.HasKey("level"));
        Application.persistentDataPath = path;

        Assert.Equal(3, PlayerPrefs.GetInt("_level"));
        Assert.Equal(3, GamePrefs.GetInt("level"));
        Assert.Equal(0.5f, GamePrefs.GetFloat("volume"));
        Assert.Equal("hero", GamePrefs.GetString("name"));
        Assert.Equal(7, GamePrefs.GetInt("missing", 7));
        Assert.Equal("none", GamePrefs.GetString("missing", "none"));
        GamePrefs.DeleteKey("level");
        Assert.False(GamePrefs.HasKey("level"));
        // Deleting the GamePrefs key leaves the plain PlayerPrefs "level" untouched; DeleteAll
        // below clears both.
        Assert.Equal(9, PlayerPrefs.GetInt("level"));
        GamePrefs.DeleteAll();
        Assert.False(PlayerPrefs.HasKey("level"));
        Assert.False(GamePrefs.HasKey("name"));
    }
}
