using UnityEngine;

/// <summary>
/// One in each level. It holds the level's enemies; when none is left it raises the flag of the
/// loaded level, which GameController reads to show the complete screen, and stores the key that
/// opens the next level in the menu.
/// </summary>
[System.Serializable]
public class LevelSelection : UnityEngine.MonoBehaviour
{
    [System.NonSerialized()]
    public static bool FirstLevelFlag;
    [System.NonSerialized()]
    public static bool SecondLevelFlag;
    [System.NonSerialized()]
    public static bool ThirdLevelFlag;
    /// <summary>
    /// True while exactly one enemy is left; Bullet lets that one fall slowly.
    /// </summary>
    [System.NonSerialized()]
    public static bool LastEnemyBool;
    public UnityEngine.GameObject[] Enemies;

    public virtual void Start()
    {
        // The flags are static and outlive a scene, so every level starts with them cleared.
        FirstLevelFlag = false;
        SecondLevelFlag = false;
        ThirdLevelFlag = false;
        LastEnemyBool = false;
    }

    public virtual void Update()
    {
        int left = 0;
        foreach (UnityEngine.GameObject enemy in Enemies)
        {
            if (enemy != null)
            {
                left++;
            }
        }
        LastEnemyBool = left == 1;
        if (left > 0 || FirstLevelFlag || SecondLevelFlag || ThirdLevelFlag)
        {
            return;
        }
        // Scenes 2, 3 and 4 are levels 1, 2 and 3; the menu opens a level when the one before is
        // cleared.
        if (Application.loadedLevel == 2)
        {
            FirstLevelFlag = true;
            PlayerPrefs.SetString("Level1Cleared", "True");
        }
        else if (Application.loadedLevel == 3)
        {
            SecondLevelFlag = true;
            PlayerPrefs.SetString("Level2Cleared", "True");
        }
        else
        {
            ThirdLevelFlag = true;
        }
        PlayerPrefs.Save();
    }
}
