/*
 * A Rhino plug-in that deletes its per-user toolbar (.rui) file at shutdown when the saved version
 * differs from the running plug-in version, or when a reset was requested. The RD_ResetToolBar
 * command sets a flag on the plug-in singleton, and OnShutdown reads it. Deletion happens only at
 * shutdown, which is why the command asks for a restart.
 */
namespace RD_Toolbar
{
  #region PlugIn

  public class RD_ToolbarPlugin : Rhino.PlugIns.PlugIn
  {
    public RD_ToolbarPlugin()
    {
      Instance = this;
    }

    ///<summary>The singleton instance of the PlugIn</summary>
    public static RD_ToolbarPlugin Instance { get; private set; }

    /// <summary>
    /// Held in memory only and never saved, so a requested reset applies to the current session's
    /// shutdown alone.
    /// </summary>
    internal bool ForceReset { get; set; }

    protected override void OnShutdown()
    {
      base.OnShutdown();

      var version = Settings.GetString("PlugInVersion", "0.0.0.0");

      if (string.Compare(Version, version, System.StringComparison.OrdinalIgnoreCase) != 0 || ForceReset)
      {
        System.Text.StringBuilder build = new System.Text.StringBuilder();
        build.Append(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
        // ExeVersion is the major version, so 7 gives "...\McNeel\Rhinoceros\7.0\UI\Plug-ins\".
        build.Append(string.Format("\\McNeel\\Rhinoceros\\{0}.0\\UI\\Plug-ins\\", Rhino.RhinoApp.ExeVersion));
        build.AppendFormat("{0}.rui", Assembly.GetName().Name);
        var filePath = build.ToString();

        if (System.IO.File.Exists(filePath))
        {
          // A failed delete is ignored, and the new version is still saved below, so later
          // shutdowns won't retry unless ForceReset is set.
          try { System.IO.File.Delete(filePath); }
          catch { }
        }
      }
      Settings.SetString("PlugInVersion", Version);
    }

    protected override Rhino.PlugIns.LoadReturnCode OnLoad(ref string errorMessage)
    {
      return Rhino.PlugIns.LoadReturnCode.Success;
    }
  }

  public class RhinoDiamondToolBar : Rhino.Commands.Command
  {
    public RhinoDiamondToolBar()
    {
      Instance = this;
    }

    public static RhinoDiamondToolBar Instance { get; private set; }

    public override string EnglishName
    {
      get { return "RD_ResetToolBar"; }
    }

    protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
    {
      // Uses the plug-in singleton, which is assigned in the plug-in constructor.
      RD_ToolbarPlugin.Instance.ForceReset = true;
      Rhino.RhinoApp.WriteLine("Restart Rhino to apply the updates.");
      return Rhino.Commands.Result.Success;
    }
  }
  #endregion
}
