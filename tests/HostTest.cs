using System.Linq;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with no scene (its objects destroyed, so that none is kept), no PlayerPrefs,
// nothing kept by the stand-ins and a seeded Random, then drives the example host with its own commands.
public abstract class HostTest
{
    protected HostTest()
    {
        foreach (GameObject o in Engine.objects.ToList())
        {
            Object.Destroy(o);
        }
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        MNPopup.last = null;
        Singleton<UM_GameServiceManager>.Instance.unlocked.Clear();
        Application.openedURL = null;
        Advertisement.nextResult = ShowResult.Finished;
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    protected static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string[] Unlocked
    {
        get { return Singleton<UM_GameServiceManager>.Instance.unlocked.ToArray(); }
    }
}
