using System;
using System.Globalization;
using System.IO;
using Device;
using Mono.Data.Sqlcipher;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    /// <summary>A phone on a new device folder, driven by typed touches as the README's start command takes them.</summary>
    public abstract class Touches : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N"));
        protected Phone Phone;
        protected string Storage { get { return Path.Combine(Folder, "mnt", "sdcard"); } }

        /// <summary>
        /// Puts the demo company at path on the storage, changed by sql (after a start, which sets
        /// the key's iterations), or an empty file.
        /// </summary>
        protected void Company(string path, bool empty = false, string sql = null)
        {
            string file = Path.Combine(Storage, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            if (empty) File.WriteAllText(file, "");
            else File.Copy(Path.Combine(AppContext.BaseDirectory, "Assets", "Demo.ajm"), file);
            if (sql == null) return;
            using var conn = new SqliteConnection("Data Source = " + file);
            conn.SetPassword("abc");
            conn.Open();
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        protected string Start()
        {
            Phone = new Phone(Folder);
            return Phone.Start();
        }

        /// <summary>Starts with the named culture, runs the touches and gives the last screen; the culture is put back after.</summary>
        protected string StartInCulture(string name, params string[] touches)
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(name);
            try
            {
                Start();
                return Run(touches);
            }
            finally { CultureInfo.CurrentCulture = culture; }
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
