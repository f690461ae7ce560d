// Plays the hub's part: the meeting-room hub that loads FendaRo on its users' machines is a host
// program that is not here. This loads the plug-in, prints what it shows and fires, and passes it
// the clicks and presenters typed on standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using Intel.CFC.Plugin;

namespace Hub
{
    internal static class Program
    {
        /// <summary>
        /// The users seen so far, shared by every command and passed as CurrentUsers both to the
        /// presentation events and to each GetUI call. A user is added on the first "present" or
        /// "stop" line naming them and is never removed, so "stop bob" for an unknown bob still
        /// adds him, as not presenting.
        /// </summary>
        private static readonly List<UserInfo> users = new List<UserInfo>();

        private static void Main()
        {
            FendaRo.FendaRo plugin = new FendaRo.FendaRo();
            // The handlers are attached before Load, so anything the plug-in fires while loading
            // is printed too.
            plugin.IsHubBackgroundTransparent += transparent =>
                Console.WriteLine("Hub background: " + (transparent ? "transparent" : "opaque"));
            plugin.HubTextUpdated += () => Console.WriteLine("Hub text: \"" + plugin.GetHubText() + "\"");
            plugin.UIUpdated += () => PrintUI(plugin);
            plugin.MessageLogged += message => Console.WriteLine("Log: " + message);
            plugin.Load();

            PluginInfo info = plugin.GetPluginInfo();
            Console.WriteLine("Loaded " + info.Name + " " + info.Id);
            Console.WriteLine("  " + info.Description + ", " + info.Company + ", " + info.Copyright);
            Console.WriteLine("Hub text: \"" + plugin.GetHubText() + "\"");
            PrintUI(plugin);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // The limit of 2 keeps everything after the first space as the user id, so
                // "present ann lee" gives the id "ann lee". A bare "present" splits into one word
                // and is looked up as a button label instead.
                string[] words = line.Split(' ', 2);
                if (words.Length == 2 && (words[0] == "present" || words[0] == "stop"))
                {
                    UserInfo user = users.FirstOrDefault(u => u.UserId == words[1]);
                    if (user == null)
                    {
                        user = new UserInfo { UserId = words[1] };
                        users.Add(user);
                    }
                    // The flag is set on the shared object before the event is raised, so
                    // CurrentUsers already shows the change.
                    user.isPresenting = words[0] == "present";
                    UserEventArgs e = new UserEventArgs { TargetUser = user, CurrentUsers = users };
                    if (user.isPresenting)
                    {
                        plugin.UserPresentationStart(e);
                    }
                    else
                    {
                        plugin.UserPresentationEnd(e);
                    }
                    continue;
                }

                // Any other line is compared whole with the labels of the UI as it is now, so only
                // buttons currently shown can be clicked, and the first matching label wins.
                PluginUIElement button = GetUI(plugin).Groups.SelectMany(g => g.UIElements)
                    .FirstOrDefault(b => b.Label == line);
                if (button == null)
                {
                    Console.WriteLine("No button \"" + line + "\" is shown.");
                    continue;
                }
                plugin.UIElementEvent(new UIEventArgs { ElementId = button.Id });
            }
            // Reached when standard input ends, which is when ReadLine returns null.
            plugin.UnLoad();
        }

        private static PluginUI GetUI(CFCPlugin plugin)
        {
            // Only the user list is passed; no TargetUser is set.
            return plugin.GetUI(new UserEventArgs { CurrentUsers = users });
        }

        private static void PrintUI(CFCPlugin plugin)
        {
            foreach (PluginUIElementGroup group in GetUI(plugin).Groups)
            {
                // Icons are shown by their byte count, not drawn.
                Console.WriteLine("Group \"" + group.GroupName + "\" (icon " + group.ImageBytes.Length + " bytes)");
                foreach (PluginUIElement button in group.UIElements)
                {
                    Console.WriteLine("  [" + button.Label + "] (icon " + button.ImageBytes.Length + " bytes)");
                }
            }
        }
    }
}
