// Does Rhino's part for the plug-ins named on the command line: loads them, runs the commands typed on
// standard input, and shuts the plug-ins down at the end of input.
using Rhino.Runtime;

namespace RhinoHost
{
    static class Program
    {
        static void Main(string[] args)
        {
            var host = new Host();
            foreach (var path in args)
                host.Load(path);
            host.Run();
        }
    }
}
