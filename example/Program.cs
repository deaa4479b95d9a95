using UnityEngine;

// The engine's part of a launch: the first scene's objects, then the player loop for a few
// simulated seconds. The game's scripts do the rest and log what they do.
public static class Program
{
    public static void Main()
    {
        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        new GameObject("MtkSomeAnalytics").AddComponent<MtkSomeAnalytics>();
        new GameObject("SomeAnalytics").AddComponent<SomeAnalytics>();
        new GameObject("MelroRexGlobalController").AddComponent<MelroRexGlobalController>();
        new GameObject("RZ_RateWindowRemoteController").AddComponent<RZ_RateWindowRemoteController>();

        Debug.Log("Launch " + MtkSomeAnalytics.currentGameLaunchCount);
        Host.Run(2f);

        // What the choose and drawing scenes would broadcast.
        Messenger.Broadcast("sceneChoose");
        Host.Run(1f);
        Messenger.Broadcast("Drawing");
        Host.Run(3f);
    }
}
