/*
 * Holds one PathXML.xml entry as ReadSources.ReadXml fills it.
 */
using UnityEngine;
using System;

public class PathXmlBase {
	public string elementName;
	public string elementPath;
	public Type elementType;
}
