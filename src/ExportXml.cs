/*
 * Adds or updates entries in the PathXML.xml resource index under SourcesPath.localFilePath, the
 * file ReadSources.ReadXml looks resources up in. Each overload strips the localFilePath prefix
 * from paths, creates an empty index if none exists, loads it, updates every Path element whose
 * name matches or appends a new one, and saves unless in a web player. The overloads differ only
 * in whether one path is shared by all names or each name has its own.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;

public class ExportXml : MonoBehaviour {
	
	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
	
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
		
	}


	/// <summary>
	/// Export the specified name, path and type.
	/// </summary>
	/// <param name="_name">Name.</param>
	/// <param name="_path">Path.</param>
	/// <param name="_type">Type.</param>
	/// 
	public static void Export(string _name,string _path,string _type)
	{
		// Paths are stored relative to localFilePath, e.g. /data/bundles/a.unity3d with a
		// localFilePath of /data is stored as /bundles/a.unity3d, and readers put localFilePath
		// back in front.
		if(_path.StartsWith(SourcesPath.localFilePath)){
			_path=_path.Substring(SourcesPath.localFilePath.Length,_path.Length-SourcesPath.localFilePath.Length);
		}
		// A missing index is first written as a declaration and an empty XmlInfo root, so the Load
		// below has a file to read.
		if(!File.Exists(SourcesPath.localFilePath + "/PathXML.xml"))
		{
			//创建XML文件
			XmlDocument xmlDoc = new XmlDocument();
			//创建XML文件声明部分
			XmlDeclaration xmlDec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
			xmlDoc.AppendChild(xmlDec);
			//创建XML文件元素节点
			XmlElement root = xmlDoc.CreateElement("XmlInfo");
			xmlDoc.AppendChild(root);
			if (!Application.isWebPlayer)
			{
				xmlDoc.Save(SourcesPath.localFilePath + "/PathXML.xml");
			}
		}
		XmlDocument xmlA = new XmlDocument();
		xmlA.Load(SourcesPath.localFilePath+ "/PathXML.xml");
		XmlNode root1 = xmlA.SelectSingleNode("XmlInfo");
		//查找指定节点是否存在
		bool isHave = false;
		// Every element with the same name is updated, not just the first, and a new one is added
		// only when none matched.
		foreach (XmlElement element in root1.ChildNodes)
		{
			
			if(element.GetAttribute("name") == _name)
			{
				//修改节点
				element.SetAttribute("path", _path);
				element.SetAttribute("type", _type);
				isHave = true;
			}			
		}
		if(!isHave)
		{ 
			//创建XML文件子节点
			XmlElement tempElement = xmlA.CreateElement("Path");
			tempElement.SetAttribute("name", _name);
			tempElement.SetAttribute("path", _path);
			tempElement.SetAttribute("type", _type);
			root1.AppendChild(tempElement);
		}
		if (!Application.isWebPlayer)
		{
			xmlA.Save(SourcesPath.localFilePath + "/PathXML.xml");
		}
	}
	/// <summary>
	/// Export the specified _name.
	/// </summary>
	/// <param name="_name">Name.</param>
	public static void Export(string[] _name,string _path,string[] _type)
	{
		if(_path.StartsWith(SourcesPath.localFilePath)){
			_path=_path.Substring(SourcesPath.localFilePath.Length,_path.Length-SourcesPath.localFilePath.Length);
		}
		if(!File.Exists(SourcesPath.localFilePath + "/PathXML.xml"))
		{
			//创建XML文件
			XmlDocument xmlDoc = new XmlDocument();
			//创建XML文件声明部分
			XmlDeclaration xmlDec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
			xmlDoc.AppendChild(xmlDec);
			//创建XML文件元素节点
			XmlElement root = xmlDoc.CreateElement("XmlInfo");
			xmlDoc.AppendChild(root);
			if (!Application.isWebPlayer)
			{
				xmlDoc.Save(SourcesPath.localFilePath + "/PathXML.xml");
			}
		}
		
		XmlDocument xmlA = new XmlDocument();
		xmlA.Load(SourcesPath.localFilePath+ "/PathXML.xml");
		XmlNode root1 = xmlA.SelectSingleNode("XmlInfo");
		// _type is indexed in step with _name, so it needs at least as many items; every name is
		// given the same path.
		int count= _name.Length;
		for (int j=0;j<count;j++)
		{
			//查找指定节点是否存在
			bool isHave = false;
			foreach (XmlElement element in root1.ChildNodes)
			{
				if(element.GetAttribute("name")== _name[j])
				{
					//修改节点
					element.SetAttribute("path", _path);
					element.SetAttribute("type", _type[j]);
					isHave = true;
				}			
			}
			if(!isHave)
			{ 
				//创建XML文件子节点
				XmlElement tempElement = xmlA.CreateElement("Path");
				tempElement.SetAttribute("name", _name[j]);
				tempElement.SetAttribute("path", _path);
				tempElement.SetAttribute("type", _type[j]);
				root1.AppendChild(tempElement);
			}
		}
		if (!Application.isWebPlayer)
		{
			xmlA.Save(SourcesPath.localFilePath + "/PathXML.xml");
		}
	}
	/// <summary>
	/// Exports the specified _name, _path and _type.
	/// </summary>
	/// <param name="_name">Name.</param>
	/// <param name="_path">Path.</param>
	/// <param name="_type">Type.</param>
	/// 
	public static void Export(string[] _name,string[] _path,string[] _type)
	{
		// The caller's _path array is changed in place, since the array object is shared with the
		// caller.
		for (int m=0;m<_path.Length;m++)
		{
			if(_path[m].StartsWith(SourcesPath.localFilePath)){
				_path[m]=_path[m].Substring(SourcesPath.localFilePath.Length,_path[m].Length-SourcesPath.localFilePath.Length);
			}
		}
		if(!File.Exists(SourcesPath.localFilePath + "/PathXML.xml"))
		{
			//创建XML文件
			XmlDocument xmlDoc = new XmlDocument();
			//创建XML文件声明部分
			XmlDeclaration xmlDec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
			xmlDoc.AppendChild(xmlDec);
			//创建XML文件元素节点
			XmlElement root = xmlDoc.CreateElement("XmlInfo");
			xmlDoc.AppendChild(root);
			if (!Application.isWebPlayer)
			{
				xmlDoc.Save(SourcesPath.localFilePath + "/PathXML.xml");
			}
		}
		
		XmlDocument xmlA = new XmlDocument();
		xmlA.Load(SourcesPath.localFilePath+ "/PathXML.xml");
		XmlNode root1 = xmlA.SelectSingleNode("XmlInfo");
		// _path and _type are read at the same index as _name, so both need at least as many items
		// as _name.
		int count= _name.Length;
		for (int j=0;j<count;j++)
		{
			//查找指定节点是否存在
			bool isHave = false;
			foreach (XmlElement element in root1.ChildNodes)
			{
				if(element.GetAttribute("name")== _name[j])
				{
					//修改节点
					element.SetAttribute("path", _path[j]);
					element.SetAttribute("type", _type[j]);
					isHave = true;
				}			
			}
			if(!isHave)
			{ 
				//创建XML文件子节点
				XmlElement tempElement = xmlA.CreateElement("Path");
				tempElement.SetAttribute("name", _name[j]);
				tempElement.SetAttribute("path", _path[j]);
				tempElement.SetAttribute("type", _type[j]);
				root1.AppendChild(tempElement);
			}
		}
		if (!Application.isWebPlayer)
		{
			xmlA.Save(SourcesPath.localFilePath + "/PathXML.xml");
		}
	}
}
