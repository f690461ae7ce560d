/*
 * Tests the plug-in through the hub calls alone. xUnit builds a new class instance for each test,
 * so every test starts with a freshly loaded LoadedPlugin whose Fired list records background,
 * hub-text and UI events in order. Users builds the event arguments for presentation changes, and
 * each test compares Fired, and sometimes the buttons from GetUI, with what it expects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Intel.CFC.Plugin;
using Xunit;

namespace FendaRoTests
{
    public class FendaRoTests
    {
        private readonly LoadedPlugin hub = new LoadedPlugin();

        [Fact]
        public void LoadShowsPluginInfoAndTheStartButton()
        {
            PluginInfo info = hub.Plugin.GetPluginInfo();
            Assert.Equal("GALLEREX MX-1 Plugin", info.Name);
            Assert.Equal(new Guid("5b10761d-0928-4208-96de-ecc2f9056869"), info.Id);

            // An empty UserEventArgs, with no users at all, is still expected to yield exactly one
            // group.
            PluginUIElementGroup group = Assert.Single(hub.Plugin.GetUI(new UserEventArgs()).Groups);
            Assert.Equal("GALLEREX MX-1 Document Camera", group.GroupName);
            Assert.True(LoadedPlugin.IsIcon(group.ImageBytes, "DocumentCamera.png"));
            PluginUIElement start = Assert.Single(group.UIElements);
            Assert.Equal("Start EIT", start.Label);
            Assert.Equal(new Guid("00000000-0000-0000-0000-111111111110"), start.Id);
            Assert.True(LoadedPlugin.IsIcon(start.ImageBytes, "EIT.png"));
        }

        [Fact]
        public void PresenterStartingMakesTheBackgroundOpaque()
        {
            hub.Plugin.UserPresentationStart(Users("ann", ("ann", true)));
            // Fired holds only this event, so the test expects Load itself to record none.
            Assert.Equal(new[] { "opaque" }, hub.Fired);
        }

        [Fact]
        public void PresenterStoppingMakesTheBackgroundTransparentOnlyWhenNobodyElsePresents()
        {
            // ann stops while bob still presents, so nothing is expected to fire.
            hub.Plugin.UserPresentationEnd(Users("ann", ("ann", false), ("bob", true)));
            Assert.Empty(hub.Fired);

            // bob is the target, and his own entry still reads as presenting. The expected
            // "transparent" means the target's flag is not counted.
            hub.Plugin.UserPresentationEnd(Users("bob", ("ann", false), ("bob", true)));
            Assert.Equal(new[] { "transparent" }, hub.Fired);

            // With an empty user list the target is built apart from it, and the background is
            // expected to turn transparent again.
            hub.Plugin.UserPresentationEnd(Users("bob"));
            Assert.Equal(new[] { "transparent", "transparent" }, hub.Fired);
        }

        [Fact]
        public void ClickOnAnUnknownElementRebuildsTheStartButton()
        {
            // A random Guid matches no button. The click is still expected to update the hub text
            // and then the UI, leaving Start EIT as the only button.
            hub.Click(Guid.NewGuid());
            Assert.Equal("Start EIT", Assert.Single(hub.Buttons).Label);
            Assert.Equal(new[] { "hub text", "ui" }, hub.Fired);
        }

        private static UserEventArgs Users(string target, params (string Id, bool Presenting)[] users)
        {
            // When the target is in the list, TargetUser is that same object. When it is not,
            // TargetUser is a separate UserInfo that CurrentUsers does not contain.
            List<UserInfo> current = users.Select(u => new UserInfo { UserId = u.Id, isPresenting = u.Presenting }).ToList();
            return new UserEventArgs
            {
                TargetUser = current.FirstOrDefault(u => u.UserId == target) ?? new UserInfo { UserId = target },
                CurrentUsers = current
            };
        }
    }
}
