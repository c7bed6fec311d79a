/*
 * Stores objects as XML files: XmlSerializer turns an object into text and back, and CreateXML and
 * LoadXML write and read that text as UTF-8 under Application.persistentDataPath.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Saves and reads an object as XML in a file of the save folder.
/// </summary>
public class GameStateXML
{
    public static string SerializeObject(object obj, string typeName)
    {
        XmlSerializer xs = new XmlSerializer(obj.GetType());
        using (StringWriter writer = new StringWriter())
        {
            xs.Serialize(writer, obj);
            return writer.ToString();
        }
    }

    public static object DeserializeObject(string xml, string typeName)
    {
        XmlSerializer xs = new XmlSerializer(System.Type.GetType(typeName));
        using (StringReader reader = new StringReader(xml))
        {
            return xs.Deserialize(reader);
        }
    }

    public static void CreateXML(string fileName, string data)
    {
        // Creating the folder first keeps WriteAllText from failing when the folder doesn't exist
        // yet; when it already exists, the call does nothing.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), data, Encoding.UTF8);
    }

    public static string LoadXML(string fileName)
    {
        string path = Path.Combine(Application.persistentDataPath, fileName);
        // A missing file gives an empty string, not an exception, so check for it before
        // deserializing.
        return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : string.Empty;
    }
}
