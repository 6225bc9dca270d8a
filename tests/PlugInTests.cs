/*
 * Runs plug-in assemblies through RhinoRun and checks the command-line output, the loaded plug-ins
 * and the toolbar file on disk. The constructor gives each test a fresh configuration folder and
 * writes a toolbar file into it before anything loads, so a test can see whether shutdown deleted
 * it.
 */
using System;
using System.IO;

using RD_Toolbar;
using Smart3dStoneBrush;
using SmartPave;
using Xunit;

namespace Tests
{
    public class PlugInTests
    {
        readonly string toolbarFile;

        public PlugInTests()
        {
            // Each test gets its own application data folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            // On Unix, .NET resolves ApplicationData from XDG_CONFIG_HOME, so the variable has to
            // be set before this call.
            toolbarFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "McNeel", "Rhinoceros", "7.0", "UI", "Plug-ins", "RD_Toolbar.rui");
            Directory.CreateDirectory(Path.GetDirectoryName(toolbarFile));
            File.WriteAllText(toolbarFile, "toolbar");
        }

        [Fact]
        public void SmartPaveLoadsWithItsNotice()
        {
            // Empty input runs no command, but Run still loads the plug-in and shuts it down when
            // the input ends.
            var host = RhinoRun.Run("", out var output, typeof(SmartPavePlugIn));
            Assert.Contains("This Plugin will be removed in Rhinoceros 8", output);
            Assert.IsType<SmartPavePlugIn>(Assert.Single(host.PlugIns));
        }

        [Fact]
        public void StoneBrushInstanceIsTheLoadedPlugIn()
        {
            var host = RhinoRun.Run("", out _, typeof(Smart3dStoneBrushPlugIn));
            Assert.Same(Smart3dStoneBrushPlugIn.Instance, Assert.Single(host.PlugIns));
        }

        [Fact]
        public void ToolbarCommandSucceeds()
        {
            RhinoRun.Run("RD_Toolbar\n", out var output, typeof(RD_ToolbarPlugin));
            Assert.Contains("RD_Toolbar: Success", output);
        }

        [Fact]
        public void ResetToolBarDeletesTheToolbarAtShutdownEvenWhenTheVersionIsSaved()
        {
            // Separate RD_ToolbarPlugin objects read the version and store it as the saved setting
            // before any host loads the plug-in.
            var version = new RD_ToolbarPlugin().Version;
            new RD_ToolbarPlugin().Settings.SetString("PlugInVersion", version);
            RhinoRun.Run("RD_ResetToolBar\n", out var output, typeof(RD_ToolbarPlugin));
            Assert.Contains("Restart Rhino to apply the updates.", output);
            Assert.False(File.Exists(toolbarFile));
            Assert.Equal(version, new RD_ToolbarPlugin().Settings.GetString("PlugInVersion", ""));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ShutdownKeepsTheToolbarOnlyWhenTheSavedVersionIsTheSame(bool sameVersion)
        {
            // With sameVersion, a first run comes before the checked one and is expected to leave
            // the saved version equal; otherwise the checked run starts from the fresh folder.
            if (sameVersion)
                RhinoRun.Run("", out _, typeof(RD_ToolbarPlugin));
            // Rewritten because the first run's shutdown may already have deleted the file.
            File.WriteAllText(toolbarFile, "toolbar");
            RhinoRun.Run("", out _, typeof(RD_ToolbarPlugin));
            Assert.Equal(sameVersion, File.Exists(toolbarFile));
        }
    }
}
