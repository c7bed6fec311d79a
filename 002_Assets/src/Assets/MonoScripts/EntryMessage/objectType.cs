using InterMsg;

/// <summary>
/// The ghost type of the main character (InterGhost.mType).
/// </summary>
public class objectType
{
    public const int cGhostMainCharacter = InterGhost.GHOST_TYPE_THIS;
}
