using System.IO;
using System.Linq;

namespace PockeTally
{
    /// <summary>
    /// Remembers the folder of the company files and the company chosen, each in a file of the
    /// Personal folder ("Set data path" deletes DatabasePath, so the next start looks again).
    /// </summary>
    public class StorePathofDatabase
    {
        string PathFile = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "DatabasePath");
        string NameFile = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "DatabaseName");

        /// <summary>
        /// The stored folder; where none is stored, the first folder on the external storage that
        /// holds company files (*.ajm), stored for the next start; else "PathNotFound".
        /// </summary>
        public string GetDatabasePath()
        {
            if (File.Exists(PathFile))
            {
                return File.ReadAllText(PathFile);
            }
            string DatabasePath = FindFolderOfDatabases(Android.OS.Environment.ExternalStorageDirectory);
            if (DatabasePath == null)
            {
                return "PathNotFound";
            }
            File.WriteAllText(PathFile, DatabasePath);
            return DatabasePath;
        }

        string FindFolderOfDatabases(Java.IO.File dir)
        {
            Java.IO.File[] files = dir.ListFiles();
            if (files == null)
            {
                return null;
            }
            if (files.Any(f => !f.IsDirectory && f.Name.EndsWith(".ajm") && f.Name.Length > 4))
            {
                return dir.AbsolutePath;
            }
            return files.Where(f => f.IsDirectory).Select(FindFolderOfDatabases).FirstOrDefault(found => found != null);
        }

        public string GetDatabaseName()
        {
            return File.Exists(NameFile) ? File.ReadAllText(NameFile) : "NameNotFound";
        }

        public void EditDatabaseName(string DatabaseName)
        {
            File.WriteAllText(NameFile, DatabaseName);
        }
    }
}
