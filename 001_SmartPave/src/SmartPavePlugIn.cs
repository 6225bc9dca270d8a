/*
 * Registers the plug-in with Rhino, exposing the constructed object through a static property and
 * printing a removal notice on load before returning the base class's load result.
 */
using Rhino;
using Rhino.Geometry;
using Rhino.PlugIns;
using Rhino.DocObjects;
using Rhino.Commands;
using Rhino.Collections;
using Rhino.Input;
using Rhino.Input.Custom;

namespace SmartPave
{
    public partial class SmartPavePlugIn : PlugIn
    {
        public SmartPavePlugIn()
        {
            // Instance stays null until this constructor runs, so code reading it earlier gets
            // nothing.
            Instance = this;
        }

        public static SmartPavePlugIn Instance { get; private set; }

        protected override LoadReturnCode OnLoad(ref string errorMessage)
        {
            RhinoApp.WriteLine("This Plugin will be removed in Rhinoceros 8");
            return base.OnLoad(ref errorMessage);
        }
    }
}
