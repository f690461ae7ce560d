/// <summary>
/// Pack URIs of the form "/FendaRo;component/..." name a resource in the assembly called FendaRo.
/// Renaming the assembly breaks them.
/// </summary>
internal static class Constants
{
    //Put any constants here that are easily changed like image resource paths, strings etc

    public const string strImagePathDocumentCamera = "/FendaRo;component/DocumentCamera.png";
    public const string strImagePathStart = "/FendaRo;component/EIT.png";
    public const string strImagePathExit = "/FendaRo;component/Exit.png";
    public const string strImagePathAF = "/FendaRo;component/AF.png";
    public const string strImagePathZoomIn = "/FendaRo;component/Zoom_In.png";
    public const string strImagePathZoomOut = "/FendaRo;component/Zoom_Out.png";
    public const string strImagePathBrightnessUp = "/FendaRo;component/Brightness_Up.png";
    public const string strImagePathBrightnessDown = "/FendaRo;component/Brightness_Down.png";
    public const string strImagePathRotate = "/FendaRo;component/Rotate.png";
    public const string strImagePathRotateDepressed = "/FendaRo;component/RotateDepressed.png";
    public const string strImagePathFreeze = "/FendaRo;component/Freeze.png";
    public const string strImagePathFreezeDepressed = "/FendaRo;component/FreezeDepressed.png";

    //UIElement Commands
    public const string strCmdPluginName = "GALLEREX MX-1 Document Camera";
    /// <summary>
    /// These equal the button labels and the command strings compared in SendMessageToEIT. Keep
    /// them identical when editing either.
    /// </summary>
    public const string strCmdStart = "Start EIT";
    public const string strCmdExit = "End EIT";
    public const string strCmdFocusAuto = "Focus Auto";
    public const string strCmdZoomIn = "Zoom In";
    public const string strCmdZoomOut = "Zoom Out";
    public const string strCmdBrightnessUp = "Brightness Up";
    public const string strCmdBrightnessDown = "Brightness Down";
    public const string strCmdRotate = "Rotate";
    public const string strCmdFreeze = "Freeze";
}
