using System.IO;
using UnityEngine;

/// <summary>
/// The game's shared hub of static state and helpers.
/// </summary>
public class Global
{
    /// <summary>A picture kept as a TextAsset under Resources, as a texture (blank when it is absent).</summary>
    public static Texture2D TextAssetToTexture(string path)
    {
        Texture2D texture = new Texture2D(2, 2);
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (asset != null)
        {
            texture.LoadImage(asset.bytes);
        }
        texture.name = path;
        return texture;
    }

    /// <summary>A protobuf message read from a stream (a lua reply's body).</summary>
    public static T ProtoDeserialize<T>(Stream stream)
    {
        return ProtoBuf.Serializer.Deserialize<T>(stream);
    }
}
