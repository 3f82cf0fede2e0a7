using System;
using System.IO;
using Device;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    /// <summary>A phone on a new device folder, driven by typed touches as the README's start command takes them.</summary>
    public abstract class Touches : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N"));
        protected Phone Phone;

        protected string Start()
        {
            Phone = new Phone(Folder);
            return Phone.Start();
        }

        /// <summary>Runs the touches in order and gives the screen after the last.</summary>
        protected string Run(params string[] touches)
        {
            string screen = "";
            foreach (var touch in touches) screen = Phone.Run(touch);
            return screen;
        }

        public void Dispose()
        {
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
        }
    }
}
