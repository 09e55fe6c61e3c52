// Each test starts from an empty engine world with its own save folder and the opening scene's assets registered.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class World : IDisposable
{
    protected readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected World()
    {
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        Host.Reset();
        Application.persistentDataPath = saves;
        Opening.Register();
    }

    /// <summary>Loads the menu scene as the game opens it and runs its first second.</summary>
    protected static void OpenMenu()
    {
        SceneManager.LoadScene("Menu");
        Host.Run(1f);
    }

    /// <summary>A new process: the world is emptied, the saves stay.</summary>
    protected void Restart()
    {
        Host.Reset();
        Opening.Register();
    }

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
    }
}
