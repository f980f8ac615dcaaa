/*
 * Makes sure a PathXML.xml resource index exists when the object awakes, writing a default one if
 * the file is missing. CheckXmlPath picks the folder and calls WriteXMLFile, which builds the
 * document and saves it unless running in a web player.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class CreateXmlPath : MonoBehaviour {
	string filepath;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () {
		CheckXmlPath("PathXML");
	}
	/// <summary>
	///  check file named PathXML.xml to save the path for all resources
	/// </summary>
	/// <param name="XmlName">Xml name.</param>
	void CheckXmlPath(string XmlName)
	{		
		// Only Android uses persistentDataPath here; every other platform, iPhone included, uses
		// dataPath, unlike SourcesPath.localFilePath.
		if (Application.platform == RuntimePlatform.Android){
			filepath = Application.persistentDataPath + "/" + XmlName +".xml";
		}else{
			filepath = Application.dataPath + "/" + XmlName +".xml";
		}
		XmlDocument xmlDoc = new XmlDocument();
		if(!File.Exists(filepath))
		{	
			xmlDoc = WriteXMLFile(XmlName);	
		}
	}
	private XmlDocument WriteXMLFile(string XmlName)
	{
		if (Application.platform == RuntimePlatform.Android){
			filepath = Application.persistentDataPath +"/"+ XmlName + ".xml";
		}else{
			filepath = Application.dataPath + "/" + XmlName +".xml";
		}
		//创建XML文件
		XmlDocument xmlDoc = new XmlDocument();
		//创建XML文件声明部分
		XmlDeclaration xmlDec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
		xmlDoc.AppendChild(xmlDec);
		//创建XML文件元素节点
		XmlElement root = xmlDoc.CreateElement("XmlInfo");
		xmlDoc.AppendChild(root);
		//创建XML文件子节点
		XmlElement tempElement = xmlDoc.CreateElement("Path");
		tempElement.SetAttribute("name", "1");
		tempElement.SetAttribute("path", "/CarShow/");
		tempElement.SetAttribute("type", "GameObject");
		root.AppendChild(tempElement);
		//创建XML文件子节点
		tempElement = xmlDoc.CreateElement("Path");
		tempElement.SetAttribute("name", "2");
		tempElement.SetAttribute("path", "/CarShow/");
		tempElement.SetAttribute("type", "GameObject");
		root.AppendChild(tempElement);
		
		if (!Application.isWebPlayer)
		{
			xmlDoc.Save(filepath);
		}
		return xmlDoc;
	}
}
