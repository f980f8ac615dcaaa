/*
 * Each time the component starts, writes a Surprise.xml with an XmlInfo root holding one level11
 * entry, overwriting any earlier file.
 */
using System.Xml;
using UnityEngine;

public class CreateSurpriseXml : MonoBehaviour {

	string filepath = string.Empty;

	void Start () {
		CreateXml ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void CreateXml()
	{
		// Android saves to the writable persistent data folder, and other platforms save beside
		// the data folder; web player builds skip the save.
		if(Application.platform == RuntimePlatform.Android)
		{
			filepath = Application.persistentDataPath + "/Surprise.xml";
		}
		else
		{
			filepath = Application.dataPath + "/Surprise.xml";
		}

		XmlDocument doc = new XmlDocument ();
		XmlDeclaration dec = doc.CreateXmlDeclaration ("1.0", "utf-8", null);
		doc.AppendChild (dec);

		XmlElement root = doc.CreateElement ("XmlInfo");
		doc.AppendChild (root);

		XmlElement information = doc.CreateElement ("level11");
		information.SetAttribute ("type", "3");
		information.SetAttribute ("name", "GoldZombie");
		information.SetAttribute ("wave", "2");
		information.SetAttribute ("probability", "100");
		
		root.AppendChild (information);

		if (!Application.isWebPlayer)
		{
			doc.Save (filepath);
		}
	}
}
