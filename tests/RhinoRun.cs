using System;
using System.IO;

using Rhino;
using Rhino.Runtime;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Does what examples/RhinoHost does: loads the plug-in assemblies and runs the commands typed in
    /// input, keeping what Rhino's command line showed.
    /// </summary>
    static class RhinoRun
    {
        internal static Host Run(string input, out string output, params Type[] plugInTypes)
        {
            var host = new Host();
            var previous = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            RhinoApp.CommandLine = new StringReader(input);
            try
            {
                foreach (var type in plugInTypes)
                    host.Load(type.Assembly.Location);
                host.Run();
            }
            finally
            {
                Console.SetOut(previous);
            }
            output = writer.ToString();
            return host;
        }
    }
}
