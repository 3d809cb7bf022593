/*
 * Writes an object as JSON under the project's Resources folder and reads it back through
 * Resources by the same name, falling back to ItemFactory<T>.GetNewItem() when no such asset
 * exists.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class JSONSerialiser
{
    private string filename;
    private string path = Application.dataPath + "/Resources/";

    public JSONSerialiser(string filename)
    {
        this.path += filename;
        this.filename = filename;
    }

    public void Save<T>(T data)
    {
        string jsonString = MiniJSON.Json.Serialize(data);
        string filePath = path + ".json";

        // Overwrites any existing file (append is false) with UTF-8 text at
        // Application.dataPath/Resources/<filename>.json.
        using (StreamWriter streamWriter = new StreamWriter(filePath, false, Encoding.UTF8))
        {
            streamWriter.WriteLine(jsonString);
        }
    }

    public T Load<T>() where T : new()
    {
        T data;

        var textAsset = Resources.Load<TextAsset>(filename);
        if (textAsset == null)
        {
            data = ItemFactory<T>.GetNewItem();
        }
        else
            data = (T)MiniJSON.Json.Deserialize(textAsset.text);

        return data;
    }
}
