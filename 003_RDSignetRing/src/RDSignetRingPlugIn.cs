/*
 * Keeps the most recently constructed plug-in object in the static Instance property.
 */
using Rhino.PlugIns;

namespace RD_SignetRing
{
    public class RDSignetRingPlugIn : PlugIn
    {
        public RDSignetRingPlugIn()
        {
            Instance = this;
        }

        public static RDSignetRingPlugIn Instance { get; private set; }
    }
}
