/*
 * Defines a Rhino command named RD_Toolbar that does no work when run and reports success.
 */
using Rhino;
using Rhino.Commands;
using Rhino.UI;

namespace RD_Toolbar
{
    public partial class RDToolbarCommand : Command
    {
        public RDToolbarCommand()
        {
            // Each construction overwrites Instance, so it holds the most recently created
            // command.
            Instance = this;
        }

        public static RDToolbarCommand Instance { get; private set; }

        public override string EnglishName => "RD_Toolbar";

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            return Result.Success;
        }
    }
}
