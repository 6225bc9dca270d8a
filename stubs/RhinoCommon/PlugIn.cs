// Stand-in for Rhino's SDK (RhinoCommon): the plug-in base class and its settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Rhino.PlugIns
{
    public enum LoadReturnCode { Success, ErrorShowDialog }

    public abstract class PlugIn
    {
        PersistentSettings settings;

        /// <summary>
        /// Kept per plug-in in one file under the application data folder, so a later run reads what
        /// an earlier one saved.
        /// </summary>
        public PersistentSettings Settings => settings ?? (settings = new PersistentSettings(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "McNeel", "Rhinoceros",
            RhinoApp.ExeVersion + ".0", "Plug-ins", GetType().FullName + ".settings")));

        public string Version => Assembly.GetName().Version.ToString();

        public Assembly Assembly => GetType().Assembly;

        protected virtual LoadReturnCode OnLoad(ref string errorMessage) => LoadReturnCode.Success;

        protected virtual void OnShutdown() { }

        internal LoadReturnCode Load(ref string errorMessage) => OnLoad(ref errorMessage);

        internal void Shutdown() => OnShutdown();
    }

    public class PersistentSettings
    {
        readonly string path;
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// One "key=value" a line.
        /// </summary>
        internal PersistentSettings(string path)
        {
            this.path = path;
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path))
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0)
                        values[line.Substring(0, equals)] = line.Substring(equals + 1);
                }
        }

        public string GetString(string key, string defaultValue) => values.TryGetValue(key, out var value) ? value : defaultValue;

        /// <summary>
        /// This stub writes every value to its file on each call as plain key=value lines, whereas
        /// Rhino keeps changes in memory and saves plug-in settings as XML when it closes.
        /// </summary>
        public void SetString(string key, string value)
        {
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
