// A stand-in for the Intel.CFC.Plugin SDK that the hub hands its plug-ins; no registry serves the
// real one. It holds only the members that FendaRo calls. What a plug-in fires reaches whoever
// hosts it (the hub example, the tests) through the plain events below.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Intel.CFC.Plugin
{
    public abstract class CFCPlugin
    {
        public event Action<bool> IsHubBackgroundTransparent;
        public event Action HubTextUpdated;
        public event Action UIUpdated;
        public event Action<string> MessageLogged;

        public abstract void Load();
        public abstract void UnLoad();
        public abstract void UserConnected(UserEventArgs e);
        public abstract void UserDisconnected(UserEventArgs e);
        public abstract void UserPresentationStart(UserEventArgs e);
        public abstract void UserPresentationEnd(UserEventArgs e);
        public abstract void UIElementEvent(UIEventArgs e);
        public abstract PluginUI GetUI(UserEventArgs e);
        public abstract PluginInfo GetPluginInfo();
        public abstract string GetHubText();

        protected void FireIsHubBackgroundTransparent(bool transparent)
        {
            IsHubBackgroundTransparent?.Invoke(transparent);
        }

        protected void FireHubTextUpdated()
        {
            HubTextUpdated?.Invoke();
        }

        protected void FireUIUpdated()
        {
            UIUpdated?.Invoke();
        }

        protected void LogMessage(string message)
        {
            MessageLogged?.Invoke(message);
        }

        /// <summary>
        /// Resolves "/ASSEMBLY;component/NAME" to the bytes of the manifest resource NAME in the
        /// assembly ASSEMBLY.
        /// </summary>
        public static byte[] ResourceToBytes(Uri uri)
        {
            string[] parts = uri.OriginalString.TrimStart('/').Split(";component/");
            using Stream stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1])
                ?? throw new IOException("Cannot locate resource '" + parts[1] + "' in " + parts[0]);
            using MemoryStream bytes = new MemoryStream();
            stream.CopyTo(bytes);
            return bytes.ToArray();
        }
    }

    public class PluginInfo
    {
        public string Name { get; set; }
        public Guid Id { get; set; }
        public string Description { get; set; }
        public string Copyright { get; set; }
        public string Company { get; set; }
    }

    public class PluginUI
    {
        public PluginInfo pluginInfo { get; set; }
        public List<PluginUIElementGroup> Groups { get; set; }
    }

    public class PluginUIElementGroup
    {
        public string GroupName { get; set; }
        public byte[] ImageBytes { get; set; }
        public List<PluginUIElement> UIElements { get; set; }
    }

    public enum UIElementType
    {
        Button
    }

    public class PluginUIElement
    {
        public PluginUIElement(Guid id, UIElementType type, string label, string tooltip, byte[] imageBytes)
        {
            Id = id;
            Type = type;
            Label = label;
            Tooltip = tooltip;
            ImageBytes = imageBytes;
        }

        public Guid Id { get; }
        public UIElementType Type { get; }
        public string Label { get; }
        public string Tooltip { get; }
        public byte[] ImageBytes { get; }
    }

    public class UserInfo
    {
        public string UserId { get; set; }
        public bool isPresenting { get; set; }
    }

    public class UserEventArgs : EventArgs
    {
        public UserInfo TargetUser { get; set; }
        public List<UserInfo> CurrentUsers { get; set; }
    }

    public class UIEventArgs : EventArgs
    {
        public Guid ElementId { get; set; }
    }
}
