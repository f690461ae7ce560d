/*
 * Clicks Start EIT and End EIT on a loaded plug-in and checks the toolbox process by name, polling
 * with WaitFor because the process starts and stops some time after the click. Each test gets its
 * own LoadedPlugin. Dispose kills any toolbox still running, so the next test begins with none.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Intel.CFC.Plugin;
using Xunit;

namespace FendaRoTests
{
    /// <summary>
    /// Start EIT launches the stand-in toolbox laid under the Windows path, and End EIT kills every
    /// toolbox process, so these run one after another in this one class.
    /// </summary>
    public class ToolboxTests : IDisposable
    {
        /// <summary>
        /// A process name without an extension, which is the form GetProcessesByName matches.
        /// </summary>
        private const string Toolbox = "GALLEREXInteractiveToolbox";
        private readonly LoadedPlugin hub = new LoadedPlugin();

        [Fact]
        public void StartEITLaunchesTheToolboxAndShowsTheCameraButtons()
        {
            StartToolbox();
            // The expected order is the background first, then the hub text, then the rebuilt UI.
            Assert.Equal(new[] { "transparent", "hub text", "ui" }, hub.Fired);
            Assert.Equal(
                new[] { "End EIT", "Zoom In", "Zoom Out", "Brightness Up", "Brightness Down", "Focus Auto", "Freeze", "Rotate" },
                hub.Buttons.Select(b => b.Label));
        }

        [Fact]
        public void FreezeAndRotateKeepTheirIconsWhileTheToolboxHasNoMainWindow()
        {
            StartToolbox();
            hub.Click("Freeze");
            hub.Click("Rotate");
            // The icons must still be the named files after both clicks.
            Assert.True(LoadedPlugin.IsIcon(Button("Freeze").ImageBytes, "Freeze.png"));
            Assert.True(LoadedPlugin.IsIcon(Button("Rotate").ImageBytes, "Rotate.png"));
        }

        [Fact]
        public void EndEITKillsTheToolboxAndShowsStartEITAlone()
        {
            StartToolbox();
            // Cleared so that only the events fired by End EIT are compared.
            hub.Fired.Clear();
            hub.Click("End EIT");
            Assert.True(WaitFor(() => Process.GetProcessesByName(Toolbox).Length == 0));
            Assert.Equal(new[] { "opaque", "hub text", "ui" }, hub.Fired);
            Assert.Equal("Start EIT", Assert.Single(hub.Buttons).Label);
        }

        public void Dispose()
        {
            foreach (Process p in Process.GetProcessesByName(Toolbox))
            {
                // WaitForExit after Kill makes sure the process is gone before the next test
                // checks by name.
                p.Kill();
                p.WaitForExit();
            }
        }

        private void StartToolbox()
        {
            hub.Click("Start EIT");
            Assert.True(WaitFor(() => Process.GetProcessesByName(Toolbox).Length > 0));
        }

        private PluginUIElement Button(string label)
        {
            return hub.Buttons.Single(b => b.Label == label);
        }

        private static bool WaitFor(Func<bool> condition)
        {
            // Polls up to 50 times, 100 ms apart, which is about 5 s. The check after the loop
            // decides the result, so a condition that turns true on the last pass still counts.
            for (int i = 0; i < 50 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            return condition();
        }
    }
}
