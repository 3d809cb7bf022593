/*
 * Both directions go through XmlSerializer, Load for T and Save for the runtime type of data. Save
 * overwrites the file and writes it as UTF-8. Application.dataPath points at the project's Assets
 * folder only in the editor, so the saved file is a Resources asset only there.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Load reads the XML TextAsset at the Resources path; Save writes Assets/Resources/&lt;path&gt;.xml.
/// </summary>
public class XmlParse
{
	private string path;

	public XmlParse(string path)
	{
		this.path = path;
	}

	public T Load<T>()
	{
		var textAsset = Resources.Load<TextAsset>(path);
		using (var reader = new StringReader(textAsset.text))
		{
			return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
		}
	}

	public void Save(object data)
	{
		string filePath = Application.dataPath + "/Resources/" + path + ".xml";
		using (var writer = new StreamWriter(filePath, false, Encoding.UTF8))
		{
			new XmlSerializer(data.GetType()).Serialize(writer, data);
		}
	}
}
