// Stand-in for Rhino's SDK (RhinoCommon): Rhino's part of loading plug-ins and running their commands,
// for examples/RhinoHost and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Rhino.Commands;
using Rhino.PlugIns;

namespace Rhino.Runtime
{
    internal class Host
    {
        internal readonly List<PlugIn> PlugIns = new List<PlugIn>();
        internal readonly Dictionary<string, Command> Commands = new Dictionary<string, Command>();
        internal readonly RhinoDoc Doc = new RhinoDoc();

        /// <summary>
        /// Creates and loads each plug-in class of the assembly, and creates each command class.
        /// </summary>
        internal void Load(string assemblyPath)
        {
            var types = Assembly.LoadFrom(assemblyPath).GetTypes().Where(t => !t.IsAbstract).ToList();
            foreach (var type in types.Where(typeof(PlugIn).IsAssignableFrom))
            {
                var plugIn = (PlugIn)Activator.CreateInstance(type);
                string errorMessage = "";
                if (plugIn.Load(ref errorMessage) == LoadReturnCode.Success)
                    PlugIns.Add(plugIn);
                else
                    RhinoApp.WriteLine(errorMessage);
            }
            foreach (var type in types.Where(typeof(Command).IsAssignableFrom))
            {
                var command = (Command)Activator.CreateInstance(type);
                Commands[command.EnglishName] = command;
            }
        }

        /// <summary>
        /// Runs each command named on the command line until its input ends, then shuts the plug-ins
        /// down as Rhino does on exit.
        /// </summary>
        internal void Run()
        {
            string line;
            while ((line = RhinoApp.CommandLine.ReadLine()) != null)
            {
                if (!Commands.TryGetValue(line.Trim(), out var command))
                {
                    RhinoApp.WriteLine("Unknown command: " + line);
                    continue;
                }
                int added = Doc.Objects.Curves.Count;
                var result = command.Run(Doc);
                foreach (var curve in Doc.Objects.Curves.Skip(added))
                    RhinoApp.WriteLine("Curve from " + curve.PointAtStart + " to " + curve.PointAtEnd + (curve.IsClosed ? ", closed" : ", open"));
                RhinoApp.WriteLine(command.EnglishName + ": " + result);
            }
            foreach (var plugIn in PlugIns)
                plugIn.Shutdown();
        }
    }
}
