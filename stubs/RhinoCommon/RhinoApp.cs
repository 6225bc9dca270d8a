// Stand-in for Rhino's SDK (RhinoCommon): Rhino's command line and its document.
using System;
using System.Collections.Generic;
using System.IO;

using Rhino.Geometry;

namespace Rhino
{
    public static class RhinoApp
    {
        /// <summary>
        /// The Rhino version this stand-in stands in for.
        /// </summary>
        public static int ExeVersion => 7;

        /// <summary>
        /// What the user types on the command line, read a line at a time.
        /// </summary>
        internal static TextReader CommandLine = Console.In;

        public static void WriteLine(string message) => Console.WriteLine(message);
    }

    public class RhinoDoc
    {
        public DocObjects.Tables.ObjectTable Objects { get; } = new DocObjects.Tables.ObjectTable();
    }
}

namespace Rhino.DocObjects.Tables
{
    public class ObjectTable
    {
        internal readonly List<Curve> Curves = new List<Curve>();

        public Guid AddCurve(Curve curve)
        {
            Curves.Add(curve);
            return Guid.NewGuid();
        }
    }
}

// Imported by the plug-ins, which call nothing in them: an internal type makes each namespace exist for
// the compiler, which an empty declaration does not do across assemblies.
namespace Rhino.Collections { internal static class Imported { } }
namespace Rhino.Input.Custom { internal static class Imported { } }
namespace Rhino.UI.Gumball { internal static class Imported { } }
