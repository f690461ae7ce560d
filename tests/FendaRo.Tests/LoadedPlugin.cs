using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Intel.CFC.Plugin;

namespace FendaRoTests
{
    /// <summary>
    /// The real plug-in, loaded as a hub loads it, with what it fires recorded in order.
    /// </summary>
    internal sealed class LoadedPlugin
    {
        public readonly FendaRo.FendaRo Plugin = new FendaRo.FendaRo();
        public readonly List<string> Fired = new List<string>();

        public LoadedPlugin()
        {
            Plugin.IsHubBackgroundTransparent += transparent => Fired.Add(transparent ? "transparent" : "opaque");
            Plugin.HubTextUpdated += () => Fired.Add("hub text");
            Plugin.UIUpdated += () => Fired.Add("ui");
            Plugin.Load();
        }

        public List<PluginUIElement> Buttons
        {
            get { return Plugin.GetUI(new UserEventArgs()).Groups.Single().UIElements; }
        }

        public void Click(Guid elementId)
        {
            Plugin.UIElementEvent(new UIEventArgs { ElementId = elementId });
        }

        public void Click(string label)
        {
            Click(Buttons.Single(b => b.Label == label).Id);
        }

        /// <summary>
        /// Whether a placeholder icon is the one named: each carries its own file name.
        /// </summary>
        public static bool IsIcon(byte[] png, string name)
        {
            return Encoding.Latin1.GetString(png).Contains("Title\0" + name);
        }
    }
}
