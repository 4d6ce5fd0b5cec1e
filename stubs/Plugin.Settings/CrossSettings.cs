// Stand-in for the Xam.Plugins.Settings package, which NuGet does not serve here: the members
// Settings.cs calls, with the values kept in a small file under the local application data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault ( string key, string defaultValue );
        bool GetValueOrDefault ( string key, bool defaultValue );
        bool AddOrUpdateValue ( string key, string value );
        bool AddOrUpdateValue ( string key, bool value );
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings ( );
    }

    /// <summary>
    /// One "key=value" line a setting; the file is read on every lookup, so a value outlives a start.
    /// </summary>
    class FileSettings : ISettings
    {
        static string FilePath => Path.Combine ( Environment.GetFolderPath ( Environment.SpecialFolder.LocalApplicationData ), "ABS", "settings" );

        static Dictionary<string, string> Read ( ) => File.Exists ( FilePath )
            ? File.ReadAllLines ( FilePath ).Select ( l => l.Split ( new[] { '=' }, 2 ) ).ToDictionary ( p => p[0], p => p[1] )
            : new Dictionary<string, string> ( );

        public string GetValueOrDefault ( string key, string defaultValue ) => Read ( ).TryGetValue ( key, out var value ) ? value : defaultValue;

        public bool GetValueOrDefault ( string key, bool defaultValue ) => bool.TryParse ( GetValueOrDefault ( key, "" ), out var value ) ? value : defaultValue;

        public bool AddOrUpdateValue ( string key, string value )
        {
            var values = Read ( );
            values[key] = value;
            Directory.CreateDirectory ( Path.GetDirectoryName ( FilePath ) );
            File.WriteAllLines ( FilePath, values.Select ( p => p.Key + "=" + p.Value ) );
            return true;
        }

        public bool AddOrUpdateValue ( string key, bool value ) => AddOrUpdateValue ( key, value.ToString ( ) );
    }
}
