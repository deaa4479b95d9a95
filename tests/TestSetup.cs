using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine stand-in is one global scene and clock, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
    // A reset or restart is a new process for the game too: its static listeners and pause go with the old scene.
    [ModuleInitializer]
    internal static void Init()
    {
        Host.resetting += () =>
        {
            Messenger.eventTable.Clear();
            typeof(MelroRexLock).GetProperty("gamePaused").SetValue(null, false);
        };
    }
}
