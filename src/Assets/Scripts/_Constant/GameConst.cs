public class GameConst
{
    public const string GVR_VIDEO_NAME = "Login2D";
    public const string GVRSDK_VIDEO_NAME = "";
    public const string HVR_VIDEO_NAME = "EPGAnim";
    public const string PICO_VIDEO_NAME = "EPGAnim";
    public const string Skyworth_VIDEO_NAME = "";

    public const string GVR_SceneBG_Name = "GVR";
    public const string GVRSDK_SceneBG_Name = "GVRSDK";
    public const string Pico_SceneBG_Name = "Pico";
    public const string HVR_SceneBG_Name  = "HVR";
    public const string Skyworth_SceneBG_Name = "Skyworth";
}
