using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Intel.CFC.Plugin;
using System.Runtime.InteropServices;

namespace FendaRo
{
    public class FendaRo : CFCPlugin
    {
        /// <summary>
        /// Element IDs are matched against Guid.ToString(), which gives lowercase hyphenated text,
        /// so these must be written in that exact form to match.
        /// </summary>
        private const string START = "00000000-0000-0000-0000-111111111110";
        private const string EXIT = "00000000-0000-0000-0000-111111111111";
        private const string AF = "00000000-0000-0000-0000-000000000000";
        private const string ZOOM_IN = "00000000-0000-0000-0000-000000000010";
        private const string ZOOM_OUT = "00000000-0000-0000-0000-000000000011";
        private const string BRIGHTNESS_UP = "00000000-0000-0000-0000-000000000020";
        private const string BRIGHTNESS_DOWN = "00000000-0000-0000-0000-000000000021";
        private const string ROTATE = "00000000-0000-0000-0000-000000000030";
        private const string FREEZE = "00000000-0000-0000-0000-000000000040";

        public struct COPYDATASTRUCT
        {
            public int dwData;
            public int cbData;
            public string lpData;
        }

        /// <summary>
        /// Every command is sent as this one message; the commands differ only in wParam and
        /// lParam.
        /// </summary>
        public const int WM_KEYDOWN = 0x100; //Define keydown action for sent message

        private PluginInfo pluginDetails = new PluginInfo();
        private PluginUI UI;
        private PluginUIElementGroup cameraGroup = new PluginUIElementGroup();
        private string HubText = "";

        private Boolean EITStart;
        private Boolean FreezeState;
        private int RotateDegree;

        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        private static extern IntPtr FindWindow(IntPtr ZeroOnly, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        private static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);

        /// <summary>
        /// SendMessage waits until the target window has handled the message, so a window that does
        /// not respond also stalls the hub event that sent it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd,int Msg,int wParam,int lParam);

        /// <summary>
        /// Sends one command to a window. A zero handle returns before the Rotate and Freeze
        /// toggles, so their state is left unchanged when the process has no main window.
        /// </summary>
        public void SendMessageToEIT(IntPtr wnd, String str)
        {
            int hwnd = wnd.ToInt32();

            if (hwnd == 0)
            {
                return;
            }

            // Command strings must equal the ones passed from UIElementEvent; an unmatched string
            // sends nothing.
            if (str == "Focus Auto")
            {
                SendMessage(hwnd, WM_KEYDOWN, 0, 0);
            }

            if (str == "Zoom In")
            {
                SendMessage(hwnd, WM_KEYDOWN, 1, 0);
            }

            if (str == "Zoom Out")
            {
                // Each paired command keeps the wParam of its partner and differs only in lParam,
                // e.g. Zoom In 1,0 and Zoom Out 1,1.
                SendMessage(hwnd, WM_KEYDOWN, 1, 1);
            }

            if (str == "Brightness Up")
            {
                SendMessage(hwnd, WM_KEYDOWN, 2, 0);
            }

            if (str == "Brightness Down")
            {
                SendMessage(hwnd, WM_KEYDOWN, 2, 1);
            }

            if (str == "Rotate")
            {
                // The state is flipped before sending, so the button icon chosen later in
                // UIElementEvent shows the new state.
                if (RotateDegree == 0)
                {
                    RotateDegree = 180;
                    SendMessage(hwnd, WM_KEYDOWN, 3, 180);
                }
                else
                {
                    RotateDegree = 0;
                    SendMessage(hwnd, WM_KEYDOWN, 3, 0);
                }
            }

            if (str == "Freeze")
            {
                // Same toggle rule as Rotate: the flag flips first, and lParam 0 goes with the
                // frozen state.
                if (FreezeState == false)
                {
                    FreezeState = true;
                    SendMessage(hwnd, WM_KEYDOWN, 4, 0);
                }
                else
                {
                    FreezeState = false;
                    SendMessage(hwnd, WM_KEYDOWN, 4, 1);
                }
            }
        }

        public void loadFendaRo()
        {
            //Gets the name and private properties of the custom plugin class. Should be present for all plugins
            pluginDetails.Name = "GALLEREX MX-1 Plugin";
            // Fixed Guid; changing it gives the plugin a different identity.
            pluginDetails.Id = new Guid("5B10761D-0928-4208-96DE-ECC2F9056869");
            pluginDetails.Description = "GALLEREX MX-1 Plugin";
            pluginDetails.Copyright = "Copyright (C) 2017 GALLEREX Co, Ltd. All rights reserved.";
            pluginDetails.Company = "GALLEREX Co, Ltd.";
            UI = new PluginUI();
            UI.pluginInfo = pluginDetails;

            //Create a UI object that contains the plugin information, and all its UI Elements
            UI.Groups = new List<PluginUIElementGroup>();

            cameraGroup.GroupName = "GALLEREX MX-1 Document Camera";

            //Gets the image stream from the DLL Resources folder and returns as an array of bytes that the HUB can load.
            //Accepts a string URI of the image, O- represents the DLL version
            cameraGroup.ImageBytes = CFCPlugin.ResourceToBytes(
                new Uri("/FendaRo;component/DocumentCamera.png", UriKind.Relative));

            cameraGroup.UIElements = new List<PluginUIElement>();

            // Only Start is shown at load, which matches the EITStart false branch in
            // UIElementEvent.
            cameraGroup.UIElements.Add(new PluginUIElement(
                new Guid(START),
                UIElementType.Button,
                "Start EIT",
                "",
                CFCPlugin.ResourceToBytes(new Uri("/FendaRo;component/EIT.png",
                    UriKind.Relative))));

            UI.Groups.Add(cameraGroup);
        }

        /// <summary>
        /// The main application is loaded
        /// Code to instantiate the plugin should go here
        /// </summary>
        public override void Load()
        {
            loadFendaRo();
        }

        /// <summary>
        /// The main application is unloaded
        /// Dispose of objects or shutdown processes loaded in Load()
        /// </summary>
        public override void UnLoad()
        {

        }

        /// <summary>
        /// A user connects
        /// </summary>
        /// <param name="e"></param>
        public override void UserConnected(UserEventArgs e)
        {
            
        }

        /// <summary>
        /// A user disconnects
        /// </summary>
        /// <param name="e"></param>
        public override void UserDisconnected(UserEventArgs e) 
        {
            
        }

        /// <summary>
        /// A user start presenting
        /// </summary>
        /// <param name="e"></param>
        public override void UserPresentationStart(UserEventArgs e)
        {
            // Any presenter starting makes the background opaque, whether or not the camera app is
            // running.
            FireIsHubBackgroundTransparent(false);
        }

        /// <summary>
        /// A user stops presenting
        /// </summary>
        /// <param name="e"></param>
        public override void UserPresentationEnd(UserEventArgs e) 
        {
            //Check if there are any other users presenting
            //If not makes sure the background is transparent
            foreach (UserInfo user in e.CurrentUsers)
            {
                // The stopping user is skipped by UserId, so only other presenters keep the
                // background opaque. An empty user list makes it transparent.
                if (e.TargetUser.UserId != user.UserId && user.isPresenting)
                {
                    return;
                }
            }
            FireIsHubBackgroundTransparent(true);
        }

        /// <summary>
        /// A plugin UI changes in the HUB
        /// </summary>
        /// <param name="e">Contains the UI element e that was clicked</param>
        public override void UIElementEvent(UIEventArgs e)
        {
            LogMessage("Plugin Received UI Event: " + e.ElementId);

            switch (e.ElementId.ToString())
            {
                // EITStart is set after the launch. If Process.Start throws, it stays false and the
                // rest of this method is skipped, including the UI rebuild.
                case START:
                    ProcessStartInfo EIT;
                    EIT = new ProcessStartInfo();
                    EIT.FileName = "C:\\Program Files (x86)\\GALLEREX\\GALLEREX Interactive Toolbox\\GALLEREXInteractiveToolbox.exe";
                    Process.Start(EIT);
                    EITStart = true;
                    // The background stays transparent while the app runs, and EXIT makes it
                    // opaque again.
                    FireIsHubBackgroundTransparent(true);
                    break;
                case EXIT:
                    EITStart = false;
                    // A new toolbox starts unfrozen and unrotated.
                    FreezeState = false;
                    RotateDegree = 0;
                    // The process name has no .exe. Every matching process is killed, and none is
                    // skipped when no process matches.
                    Process[] processes = Process.GetProcessesByName("GALLEREXInteractiveToolbox");
                    foreach (Process p in processes)
                    {
                        p.Kill();
                    }
                    FireIsHubBackgroundTransparent(false);
                    break;
                case AF:
                    // With no matching process, the loop does nothing and the command is dropped.
                    // Every matching process gets the command.
                    Process[] EITAF = Process.GetProcessesByName("GALLEREXInteractiveToolbox");
                    foreach (Process p in EITAF)
                    {
                        SendMessageToEIT(p.MainWindowHandle, "Focus Auto");
                    }
                    break;
                case ZOOM_IN:
                    Process[] EITZoomIn = Process.GetProcessesByName("GALLEREXInteractiveToolbox");
                    foreach (Process p in EITZoomIn)
                    {
                        SendMessageToEIT(p.MainWindowHandle, "Zoom In");
                    }
                    break;
                case ZOOM_OUT:
                    Process[] EITZoomOut = Process.GetProcessesByName("GALLEREXInteractiveToolbox");
                    foreach (Process p in EITZoomOut)
                    {
                        SendMessageToEIT(p.MainWindowHandle, "Zoom Out");
                    }
                    break;
                case BRIGHTNESS_UP:
                    Process[] EITBrightnessUp = Process.GetProcessesByName("GALLEREXInteractiveToolbox");
                    foreach ( Process p in EITBrightnessUp)
                    {
                        SendMessageToEIT(p.MainWindowHandle, "Brightness Up");
                    }
                    break;
                case BRIGHTNESS_DOWN:
                    Process[] EITBrightnessDown = Process.GetProcessesByName("GALLEREXInteractiveToolbox");
                    foreach (Process p in EITBrightnessDown)
                    {
                        SendMessageToEIT(p.MainWindowHandle, "Brightness Down");
                    }
                    break;
                case FREEZE:
                    Process[] EITFreeze = Process.GetProcessesByName("GALLEREXInteractiveToolbox");
                    foreach (Process p in EITFreeze)
                    {
                        SendMessageToEIT(p.MainWindowHandle, "Freeze");
                    }
                    break;
                case ROTATE:
                    Process[] EITRotate = Process.GetProcessesByName("GALLEREXInteractiveToolbox");
                    foreach (Process p in EITRotate)
                    {
                        SendMessageToEIT(p.MainWindowHandle, "Rotate");
                    }
                    break;
                default:
                    break;
            }

            // A new list is assigned to the same cameraGroup object that UI.Groups holds, so GetUI
            // returns the rebuilt buttons.
            cameraGroup.UIElements = new List<PluginUIElement>();

            // The buttons are rebuilt after every event, including unknown IDs. Only Start is
            // shown when the app is not running. Otherwise End comes first, then the camera
            // controls in this order.
            if (EITStart == false)
            {
                cameraGroup.UIElements.Add(new PluginUIElement(
                new Guid(START),
                UIElementType.Button,
                "Start EIT",
                "",
                CFCPlugin.ResourceToBytes(new Uri("/FendaRo;component/EIT.png",
                    UriKind.Relative))));
            }
            else
            {
                cameraGroup.UIElements.Add(new PluginUIElement(
                new Guid(EXIT),
                UIElementType.Button,
                "End EIT",
                "",
                CFCPlugin.ResourceToBytes(new Uri("/FendaRo;component/Exit.png",
                    UriKind.Relative))));

                cameraGroup.UIElements.Add(new PluginUIElement(
                new Guid(ZOOM_IN),
                UIElementType.Button,
                "Zoom In",
                "",
                CFCPlugin.ResourceToBytes(new Uri("/FendaRo;component/Zoom_In.png",
                    UriKind.Relative))));

                cameraGroup.UIElements.Add(new PluginUIElement(
                new Guid(ZOOM_OUT),
                UIElementType.Button,
                "Zoom Out",
                "",
                CFCPlugin.ResourceToBytes(new Uri("/FendaRo;component/Zoom_Out.png",
                    UriKind.Relative))));

                cameraGroup.UIElements.Add(new PluginUIElement(
                new Guid(BRIGHTNESS_UP),
                UIElementType.Button,
                "Brightness Up",
                "",
                CFCPlugin.ResourceToBytes(new Uri("/FendaRo;component/Brightness_Up.png",
                    UriKind.Relative))));

                cameraGroup.UIElements.Add(new PluginUIElement(
                new Guid(BRIGHTNESS_DOWN),
                UIElementType.Button,
                "Brightness Down",
                "",
                CFCPlugin.ResourceToBytes(new Uri("/FendaRo;component/Brightness_Down.png",
                    UriKind.Relative))));

                cameraGroup.UIElements.Add(new PluginUIElement(
                new Guid(AF),
                UIElementType.Button,
                "Focus Auto",
                "",
                CFCPlugin.ResourceToBytes(new Uri("/FendaRo;component/AF.png",
                    UriKind.Relative))));

                // The icon follows FreezeState after the toggle in SendMessageToEIT.
                if (FreezeState == true)
                {
                    cameraGroup.UIElements.Add(new PluginUIElement(
                   new Guid(FREEZE),
                   UIElementType.Button,
                   "Freeze",
                   "",
                   CFCPlugin.ResourceToBytes(new Uri("/FendaRo;component/FreezeDepressed.png",
                       UriKind.Relative))));
                }
                else
                {
                    cameraGroup.UIElements.Add(new PluginUIElement(
                    new Guid(FREEZE),
                    UIElementType.Button,
                    "Freeze",
                    "",
                    CFCPlugin.ResourceToBytes(new Uri("/FendaRo;component/Freeze.png",
                        UriKind.Relative))));
                }

                // The depressed icon is used only at 180; any other value shows the normal icon.
                if (RotateDegree == 180)
                {
                    cameraGroup.UIElements.Add(new PluginUIElement(
                   new Guid(ROTATE),
                   UIElementType.Button,
                   "Rotate",
                   "",
                   CFCPlugin.ResourceToBytes(new Uri("/FendaRo;component/RotateDepressed.png",
                       UriKind.Relative))));
                }
                else
                {
                    cameraGroup.UIElements.Add(new PluginUIElement(
                    new Guid(ROTATE),
                    UIElementType.Button,
                    "Rotate",
                    "",
                    CFCPlugin.ResourceToBytes(new Uri("/FendaRo;component/Rotate.png",
                        UriKind.Relative))));
                }
            }

            // The text is refreshed before the UI, as both follow each event.
            FireHubTextUpdated();
            
            FireUIUpdated();
        }

        /// <summary>
        /// HUB Client is requesting an update to the UI:
        /// E.g. On startup and when the plugin indicates the UI has been updated by calling:
        /// FireUIUpdated()
        /// </summary>
        /// <param name="e">User Information e.g. to display secure items only to Presenter</param>
        /// <returns>PluginUI object</returns>
        public override PluginUI GetUI(UserEventArgs e)
        {
            // The same UI object is returned for every user; e is not read.
            return UI;
        }

        /// <summary>
        /// HUB client is requesting information about this plugin
        /// </summary>
        /// <returns>PluginInfo object</returns>
        public override PluginInfo GetPluginInfo()
        {
            return pluginDetails;
        }

        /// <summary>
        /// HUB Client is requesting an update to the HubText section (under the plugin's ribbon category):
        /// E.g. On startup and when the plugin indicates the HUB text has been updated by calling:
        /// FireHubTextUpdated()
        /// </summary>
        /// <returns></returns>
        public override string GetHubText()
        {
           // HubText starts empty and this returns it as it is.
           return HubText;
        }
    }
}
