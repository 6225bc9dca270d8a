// Stand-in for Rhino's SDK (RhinoCommon): the command base class and what a command returns.
namespace Rhino.Commands
{
    public enum Result { Success, Cancel }

    public enum RunMode { Interactive }

    public abstract class Command
    {
        public abstract string EnglishName { get; }

        protected abstract Result RunCommand(RhinoDoc doc, RunMode mode);

        internal Result Run(RhinoDoc doc) => RunCommand(doc, RunMode.Interactive);
    }
}
