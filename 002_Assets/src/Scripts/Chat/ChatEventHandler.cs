/// <summary>
/// What a chat line (ChatText) asks of the chat view that holds it: atlases, voice, and its links.
/// </summary>
public interface ChatEventHandler
{
    UIAtlas GetFaceAtlas();
    UIAtlas GetPublic3Atlas();
    void PlayVoice(string voiceID);
    void StopVoice();
    void HadleLink(string link, ChatText sender);
}
