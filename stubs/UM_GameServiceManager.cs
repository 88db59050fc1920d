// Stand-in for the game-services plugin (SA.Common.Pattern.Singleton, UM_GameServiceManager), a
// sign-in service that can't be had here: an achievement is printed and kept as unlocked.
using System;
using System.Collections.Generic;

namespace SA.Common.Pattern
{
    public static class Singleton<T> where T : new()
    {
        public static readonly T Instance = new T();
    }
}

public class UM_GameServiceManager
{
    public readonly List<string> unlocked = new List<string>();

    public void UnlockAchievement(string id)
    {
        unlocked.Add(id);
        Console.WriteLine("achievement " + id);
    }
}
