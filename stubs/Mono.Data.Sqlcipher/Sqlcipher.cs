// Stand-in for the SQLCipher ADO.NET provider (Mono.Data.Sqlcipher) that the app was written for:
// only the members the app calls, handing the work on to Microsoft.Data.Sqlite over Debian's
// libsqlcipher. The library's name is a setting (SqliteConnection.LibraryName, or the
// SQLCIPHER_LIBRARY environment variable), so that a run can show what a device without a
// working library shows.
using System;
using System.Data;
using System.Runtime.InteropServices;
using Microsoft.Data.Sqlite;
using SQLitePCL;
using Native = System.Runtime.InteropServices.NativeLibrary;

namespace Mono.Data.Sqlcipher
{
    public class SqliteConnection : IDisposable
    {
        public static string LibraryName = Environment.GetEnvironmentVariable("SQLCIPHER_LIBRARY") ?? "libsqlcipher.so.0";
        static bool providerSet;
        readonly Microsoft.Data.Sqlite.SqliteConnection connection;

        public SqliteConnection(string connectionString)
        {
            var builder = new SqliteConnectionStringBuilder(connectionString) { Pooling = false };
            connection = new Microsoft.Data.Sqlite.SqliteConnection(builder.ToString());
        }

        public void SetPassword(string password)
        {
            var builder = new SqliteConnectionStringBuilder(connection.ConnectionString) { Password = password ?? "" };
            connection.ConnectionString = builder.ToString();
        }

        public ConnectionState State { get { return connection.State; } }

        public void Open()
        {
            LoadLibrary();
            connection.Open();
        }

        public void Close() { connection.Close(); }
        public void Dispose() { connection.Dispose(); }

        public SqliteCommand CreateCommand() { return new SqliteCommand(connection.CreateCommand()); }

        /// <summary>Loads the library named by the setting on every open, as a device either has it or not.</summary>
        static void LoadLibrary()
        {
            if (!Native.TryLoad(LibraryName, out IntPtr library))
                throw new DllNotFoundException("SQLCipher library not found: " + LibraryName);
            // Only the first successful open binds SQLitePCL to a library; later opens only check
            // that LibraryName still loads, and their commands still run through the first
            // library's exports.
            lock (typeof(SqliteConnection))
            {
                if (providerSet) return;
                SQLite3Provider_dynamic_cdecl.Setup("sqlcipher", new Exports(library));
                raw.SetProvider(new SQLite3Provider_dynamic_cdecl());
                providerSet = true;
            }
        }

        class Exports : IGetFunctionPointer
        {
            readonly IntPtr library;
            public Exports(IntPtr library) { this.library = library; }
            public IntPtr GetFunctionPointer(string name)
            {
                return Native.TryGetExport(library, name, out IntPtr address) ? address : IntPtr.Zero;
            }
        }
    }

    public class SqliteCommand : IDisposable
    {
        readonly Microsoft.Data.Sqlite.SqliteCommand command;
        public SqliteCommand(Microsoft.Data.Sqlite.SqliteCommand command) { this.command = command; }

        public string CommandText { get { return command.CommandText; } set { command.CommandText = value; } }
        public SqliteParameterCollection Parameters { get { return command.Parameters; } }
        public int ExecuteNonQuery() { return command.ExecuteNonQuery(); }
        public SqliteDataReader ExecuteReader() { return new SqliteDataReader(command.ExecuteReader()); }
        public void Dispose() { command.Dispose(); }
    }

    public class SqliteParameter : Microsoft.Data.Sqlite.SqliteParameter
    {
        public SqliteParameter(string name, object value) : base(name, value) { }
    }

    public class SqliteDataReader : IDisposable
    {
        readonly Microsoft.Data.Sqlite.SqliteDataReader reader;

        public SqliteDataReader(Microsoft.Data.Sqlite.SqliteDataReader reader) { this.reader = reader; }

        public bool Read() { return reader.Read(); }
        public bool IsDBNull(int i) { return reader.IsDBNull(i); }
        public bool HasRows { get { return reader.HasRows; } }
        public string GetString(int i) { return reader.GetString(i); }
        public decimal GetDecimal(int i) { return reader.GetDecimal(i); }
        public int GetInt32(int i) { return reader.GetInt32(i); }
        public short GetInt16(int i) { return reader.GetInt16(i); }
        public void Dispose() { reader.Dispose(); }
    }
}
