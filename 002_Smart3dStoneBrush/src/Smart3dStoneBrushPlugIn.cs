/*
 * Rhino plug-in class whose constructor stores the latest constructed object in a static Instance
 * property.
 */
using Rhino.Geometry;
using Rhino.UI.Gumball;


namespace Smart3dStoneBrush
{
    public partial class Smart3dStoneBrushPlugIn : Rhino.PlugIns.PlugIn
    {
        public Smart3dStoneBrushPlugIn()
        {
            Instance = this;
        }

        /// <summary>
        /// Stays null until a constructor runs, and only this class can set it.
        /// </summary>
        public static Smart3dStoneBrushPlugIn Instance { get; private set; }
    }
}
