namespace ZalvaNo
{
    /// <summary>
    /// What a LoadInfo asks the Loader for. AF (a map tile, decoded) is read as a TEXTURE,
    /// SHOW_POST_INFO (the login check's reply) as TEXT.
    /// </summary>
    public enum WWWEnum
    {
        TEXT,
        BYTES,
        TEXTURE,
        ASSETBUNDLE,
        MAIN_ASSET,
        AF = TEXTURE,
        SHOW_POST_INFO = TEXT,
    }
}
