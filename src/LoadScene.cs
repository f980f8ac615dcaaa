/*
 * At start, looks up the index entry named 111, loads its asset bundle from the local file path
 * and, once every asset in it is loaded, switches to the level named by the entry.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// ReadXml returns null when no entry has that name.
		StartCoroutine(LoadLevelFromBundle(ReadSources.ReadXml("111")));
	}
	
	// Update is called once per frame
	void Update () {
		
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
}
