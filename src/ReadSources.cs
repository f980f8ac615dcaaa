/*
 * Loads named assets from asset bundles listed in PathXML.xml and instantiates them, caching each
 * loaded object by name in a static table shared by all instances. LoadResources checks the cache,
 * otherwise starts AssetLoad on the entry from ReadXml and polls loadState until it reports END or
 * ERROR. SourcesPath supplies the download addresses, the shared tables and the platform folders
 * that both this loader and DownLoadZip build paths from.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class ReadSources : MonoBehaviour {
	/// <summary>
	/// Maps asset name to loaded object; only the first object loaded under a name is kept.
	/// </summary>
	public static Hashtable BundleLoadHashtable=new Hashtable();
	DownLoadZip zipComponent;
	Object getObject;
	LoadState loadState;
	// Use this for initialization
	void Start () {	
		StartCoroutine(LoadResources("mianju"));
	}
	
	IEnumerator AssetLoad(PathXmlBase _objectInfo){
		string path = "file://" + SourcesPath.localFilePath + _objectInfo.elementPath;
		WWW www=new WWW(path);
		loadState=LoadState.LOADING;
		yield return www;
		// The placeholder bundle is replaced on success and unloaded on every path.
		AssetBundle bundle = new AssetBundle();
		if(www.error!=null)
		{
			Debug.Log("error"+path);
			loadState=LoadState.ERROR;
		}else if(www.isDone)
		{
			Debug.Log("Success");
			if(www.assetBundle==null){			
				loadState=LoadState.ERROR;
				Debug.Log("assetBundle is null!!!");
			}else{
				//请求成功，直接开始下一次加载
				bundle=www.assetBundle;	
				getObject= bundle.Load(_objectInfo.elementName, _objectInfo.elementType);
				if(!BundleLoadHashtable.ContainsKey(_objectInfo.elementName)){
					BundleLoadHashtable.Add(_objectInfo.elementName,getObject);//以对象名为hashtable索引
				}
				loadState=LoadState.END;
			}
		}
		// Unload(false) frees the bundle while keeping objects already loaded from it, so the
		// cached object stays usable.
		bundle.Unload(false);
		www.Dispose();
		www = null;
	}
	IEnumerator LoadLevelFromBundle(PathXmlBase _objectInfo)
	{
		string path = "file://" + SourcesPath.localFilePath + _objectInfo.elementPath;
		WWW www=new WWW(path);
		yield return www;
		if(www.error !=null)
		{
			Debug.Log("error"+path);
		}else if(www.isDone)
		{
			AssetBundle bundle=www.assetBundle;
			bundle.LoadAll();
			Application.LoadLevel(_objectInfo.elementName);
			
		}
		
	}
	
	
	public static PathXmlBase ReadXml(string _objectName)
	{
		PathXmlBase _objectInfo=new PathXmlBase();
		string xmlName = SourcesPath.localFilePath + "/PathXML.xml";	
		XmlDocument doc = new XmlDocument();	
		doc.Load(xmlName);
		XmlNode root = doc.SelectSingleNode("XmlInfo");

		// Only the first element with a matching name is used; null comes back when none matches.
		foreach(XmlElement element in root.ChildNodes)
		{
		
			if(element.GetAttribute("name")==_objectName)
			{
					_objectInfo.elementName = _objectName;
					_objectInfo.elementPath = element.GetAttribute("path");

				// The type attribute is a file extension, e.g. .prefab and .FBX give GameObject
				// and .png gives Texture; unknown ones fall back to Object.
				switch(element.GetAttribute("type"))
					{
					
					case ".prefab":
						_objectInfo.elementType = typeof(GameObject);
						break;
					case ".FBX":
						_objectInfo.elementType = typeof(GameObject);
						break;
					case ".mat":
						_objectInfo.elementType = typeof(Material);
						break;
					case ".tga":
						_objectInfo.elementType = typeof(Texture);
						break;
					case ".png":
						print("XmlDocument");
						_objectInfo.elementType = typeof(Texture);
						break;
					case ".cs":
						_objectInfo.elementType = typeof(Component);
						break;
					case ".unity":
						_objectInfo.elementType = typeof(Object);
						break;
					case ".xml":
						_objectInfo.elementType = typeof(TextAsset);
						break;
					case ".txt":
						_objectInfo.elementType = typeof(TextAsset);
						break;
					case ".wav":
						_objectInfo.elementType = typeof(AudioClip);
						break;
					case ".dll":
						_objectInfo.elementType = typeof(Component);
						break;
					default :
						_objectInfo.elementType = typeof(Object);
						break;					
					}
					
					return _objectInfo;
				
			}
		}
		return null;
		
	}
	
	public  IEnumerator LoadResources(string name){
		if(BundleLoadHashtable.ContainsKey(name)){
			// The as cast yields null for cached objects that are not GameObjects.
			getObject=BundleLoadHashtable[name] as GameObject;
			loadState = LoadState.END;
		}else{
			StartCoroutine(AssetLoad(ReadXml(name)));
			int times = 0;
			// Polls every 0.1 seconds for up to about 1000 tries, roughly 100 seconds, then gives
			// up; loadState is one field per instance, so overlapping loads on one instance share
			// it.
			while(loadState!=LoadState.END && loadState!=LoadState.ERROR){
				times++;
				if(times>1000){
					break;
				}
				yield return new WaitForSeconds(0.1f);
			}
		}
		// Only a finished load instantiates; an error or timeout creates nothing.
		if(loadState==LoadState.END)
			Instantiate(getObject);
	}
	
}
/// <summary>
/// Sources path.
/// </summary>
public class SourcesPath{
	public static string BaseURL="http://app.fenrotia.example/smalljs/";
	public static string GateWayIP = "http://lol.fenrotia.example/lolServer/";
	public static string ServerIP = "http://app.fenrotia.example/update_game/develop/";
	/// <summary>
	/// The wwwFile.
	/// </summary>
	public static Hashtable wwwFile=new Hashtable();
	/// <summary>
	/// Maps extracted file name to its folder relative to localFilePath, filled by
	/// DownLoadZip.UnZipFileCache.
	/// </summary>
	public static Hashtable FilePath=new Hashtable();
	/// <summary>
	/// Gets the zip base UR.
	/// </summary>
	/// <value>The zip base UR.</value>
	public static string ZipBaseURL{
		// Ends with a slash so a zip name can be appended directly; Android and iPhone use
		// persistentDataPath and every other platform dataPath.
		get{			
			if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsPlayer){
				return Application.dataPath + "/";
			}
			else if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
				return Application.persistentDataPath + "/";
			}
			return Application.dataPath + "/";
		}
	}
	
	/// <summary>
	/// 下载后的解压路径.
	/// </summary>
	public static string localFilePath{
		// Same folders as ZipBaseURL but with no trailing slash, which is why callers add '/'
		// before names.
		get {
			if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsPlayer){
				return Application.dataPath;
			}
			else if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
				return Application.persistentDataPath;
			}
			return Application.dataPath;
		}
	}
}
