using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's scene is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through the example's scenes and commands, as a user does.
/// </summary>
static class Play
{
    /// <summary>
    /// The game's log (standard error) since the last Game().
    /// </summary>
    public static StringWriter Log;

    public static LevelManager Game()
    {
        Console.SetError(Log = new StringWriter());
        Program.Start();
        Program.Run("game");
        return Find<LevelManager>();
    }

    /// <summary>
    /// Runs the commands and returns the last status line.
    /// </summary>
    public static string Run(params string[] aCommands)
    {
        string strStatus = null;
        foreach (string strCommand in aCommands)
            strStatus = Program.Run(strCommand);
        return strStatus;
    }

    public static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    public static PlayerController Player => Find<PlayerController>();

    /// <summary>
    /// The names of the clips that the audio manager's sources hold and have played.
    /// </summary>
    public static string[] Played => Find<AudioManager>().gameObject.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).ToArray();

    /// <summary>
    /// One of the enemy manager's enemy prefabs, spawned at x y as the enemy manager does.
    /// </summary>
    public static T Enemy<T>(float x, float y) where T : BaseEnemyScript
    {
        FieldInfo rField = typeof(enemyManager).GetField("m_prefabEnemy", BindingFlags.Instance | BindingFlags.NonPublic);
        var rPrefab = ((BaseEnemyScript[])rField.GetValue(Find<enemyManager>())).OfType<T>().Single();
        T rEnemy = (T)Object.Instantiate<BaseEnemyScript>(rPrefab, new Vector3(x, y), Quaternion.identity);
        Host.RunFrames(1);
        return rEnemy;
    }

    public static string Click(Vector3 v3Point)
    {
        return Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", v3Point.x, v3Point.y));
    }

    public static void Near(float fExpected, float fActual, float fTolerance = 0.05f)
    {
        Assert.InRange(fActual, fExpected - fTolerance, fExpected + fTolerance);
    }
}
