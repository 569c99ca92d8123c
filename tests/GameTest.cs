using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TimeManagerEngine.Tests
{
    /// <summary>
    /// Each test starts with no objects and its own empty folder for saved profiles.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string dataHome = Path.Combine(Path.GetTempPath(), "tme-tests", Guid.NewGuid().ToString());

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            FrameLoop.Reset();
        }

        public void Dispose()
        {
            FrameLoop.Reset();
            if (Directory.Exists(dataHome)) Directory.Delete(dataHome, true);
        }
    }
}
