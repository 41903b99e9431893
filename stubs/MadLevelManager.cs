// Stand-in for the MadLevelManager plug-in: the level configuration in order, each level's name with
// the scene that it loads, and the level it loaded last; completion is kept in PlayerPrefs.
using System.Collections.Generic;
using UnityEngine;

namespace MadLevelManager
{
    public static class MadLevel
    {
        public static OrderedDictionary<string, string> configuration = new OrderedDictionary<string, string>();
        public static string currentLevelName;

        public static bool HasNext()
        {
            return configuration.IndexOf(currentLevelName) < configuration.Count - 1;
        }

        public static void LoadNext()
        {
            LoadLevelByName(configuration.GetAt(configuration.IndexOf(currentLevelName) + 1).Key);
        }

        public static void LoadLevelByName(string levelName)
        {
            currentLevelName = levelName;
            Application.LoadLevel(configuration[levelName]);
        }
    }

    public static class MadLevelProfile
    {
        public static void SetCompleted(string levelName, bool completed)
        {
            PlayerPrefs.SetInt(levelName + "_completed", completed ? 1 : 0);
        }
    }
}
