/// <summary>
/// The map loading's and the camera's own events.
/// </summary>
public class MainCommand
{
    public const int CG_MAPLOADING = 20039;
    public const int CG_MAPLOADED = 20040;
    public const int CG_OPENLOADING = 20041;
    public const int CG_SHAKECAMERA = 20042;
    public const int CG_STOPFLYTO = 20043;
}
