/// <summary>
/// The map loading's and the camera's own events.
/// </summary>
public class MainCommand
{
    public const int CG_MAPLOADING = 20011;
    public const int CG_MAPLOADED = 20012;
    public const int CG_OPENLOADING = 20013;
    public const int CG_SHAKECAMERA = 20014;
    public const int CG_STOPFLYTO = 20015;
}
