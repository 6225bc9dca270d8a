/*
 * Defines the Rhino plug-in and exposes its most recently constructed instance through a static
 * property.
 */
using Rhino;
using Rhino.Commands;
using Rhino.PlugIns;

namespace RD_Toolbar
{
    public partial class RDToolbarPlugIn : PlugIn
    {
        public RDToolbarPlugIn()
        {
            Instance = this;
        }

        public static RDToolbarPlugIn Instance { get; private set; }
    }
}
