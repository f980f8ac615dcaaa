/*
 * Downloads a resource zip, saves it to disk and extracts its entries under
 * SourcesPath.localFilePath, recording each extracted file's folder in SourcesPath.FilePath.
 * StartDownLoad chooses the source URL, frees the objects held in SourcesPath.wwwFile and starts
 * DownloadFile, which repeats DownloadZip until the zip is saved or no source is left. A
 * successful DownloadZip calls SaveFile, which calls UnZipFileCache; isZipOver turns true only
 * after extraction finishes, and GetPorgress reports progress while a request is live.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
/// <summary>
/// Down load zip.
/// </summary>
public class DownLoadZip : MonoBehaviour {
	string CurrectPath;
	string ServerPath;
	string DownloadZipPath;
	string zipName;
	WWW currectWWW;
	string ServerIP=string.Empty;
	bool isZipDown;
	bool connectGW;
	public bool isLocalLoading;
	public bool isZipOver;
	WWW zipWWW;
	/// <summary>
	/// Starts the down load.
	/// 从gateway或者ServerIP下载
	/// </summary>
	/// <param name="_downloadName">资源压缩包名</param>
	/// 
	public void StartDownLoad( string _downloadName){
		zipName = _downloadName;
		string startIP=string.Empty;
		// With connectGW set, the gateway is tried first and ServerIP is kept as the address
		// DownloadZip switches to on error.
		if(connectGW){
			startIP = SourcesPath.GateWayIP;
			ServerIP=SourcesPath.ServerIP;
			if(!ServerIP.StartsWith("http://")){
				ServerIP+="http://";
				Debug.Log("Download from gateway");
			}
		}else{
			startIP = SourcesPath.ServerIP;
			Debug.Log("Download from Servar");
		}
		
		DownloadZipPath= startIP + zipName;
		// Each object is destroyed and the table emptied before unused assets are unloaded, so
		// wwwFile no longer holds them.
		foreach(GameObject obj in SourcesPath.wwwFile.Values){
			Destroy(obj);
			if(obj!=null){
				Debug.Log("cannot destroy "+obj.name);
			}
			
		}
		SourcesPath.wwwFile.Clear();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		StartCoroutine(DownloadFile());
		
	}
	
	IEnumerator DownloadFile(){
		// A download is forced when the zip is missing from localFilePath, or when local loading
		// was asked for but the folder does not exist; otherwise an existing local copy skips the
		// download.
		if((isLocalLoading && !Directory.Exists(SourcesPath.localFilePath)) || (!File.Exists(SourcesPath.localFilePath + "/" + zipName))){
			isLocalLoading = false;
		}
		if(!isLocalLoading){
			isZipDown=false;
			// isLocalLoading is reused as the keep-trying flag: the loop ends when a saved zip
			// sets isZipDown or when DownloadZip clears isLocalLoading after a failure with no
			// other address left.
			isLocalLoading=true;
			while(!isZipDown && isLocalLoading){
				yield return StartCoroutine(DownloadZip());
			}
		}		
	}
	
	
	IEnumerator DownloadZip(){
		isZipOver=false;
		Debug.Log("Begin download" + System.DateTime.Now + "URL"+DownloadZipPath);
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			zipWWW = new WWW( DownloadZipPath);	
		}
		else if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsPlayer){
			zipWWW = new WWW( DownloadZipPath);
		}
		else{
			zipWWW = new WWW( DownloadZipPath);
		}
		
		yield return zipWWW;
		Debug.Log("zip load end" + System.DateTime.Now);
		if(zipWWW.error != null){
			Debug.Log(DownloadZipPath + " " + zipWWW.error);
			// A gateway failure switches to the server address and leaves the loop running for one
			// more try; a server failure ends it.
			if(connectGW){
				ServerPath= ServerIP + "/";
				DownloadZipPath = ServerPath + "/" + zipName;
				connectGW = false;
			}else{
				isLocalLoading = false;
			}
		}
		else if(zipWWW.isDone){
			Debug.Log("Finish download" + System.DateTime.Now);
			byte[] data=zipWWW.bytes;
			string docPath = SourcesPath.ZipBaseURL;
			Debug.Log("docPath=" + docPath);
			SaveFile(data,docPath + zipName);
			isZipDown = true;
		}		
		zipWWW.Dispose();
		zipWWW = null;
	}
	
	public void SaveFile(byte[] bytes,string cachedAssetBundle){
		// Every folder between the first and last path part is created in turn; e.g.
		// /data/app/res.zip splits into an empty part, data, app and res.zip, creating /data and
		// then /data/app before writing /data/app/res.zip.
		string[] parts = cachedAssetBundle.Split('/');
		string path = parts[0];
		for(int i=1;i<parts.Length-1;i++)
		{
			path = path+'/'+parts[i];
			if(!Directory.Exists(path)){
				Directory.CreateDirectory(path);
			}
		}
		path = path +'/'+parts[parts.Length-1];	
		// FileMode.Create overwrites any zip of the same name.
		FileStream stream = new FileStream(path,FileMode.Create);
		stream.Write(bytes, 0, bytes.Length);
		stream.Close();			
		Debug.Log("Save Complete !!!!!!!!!!!!!!!!!!!!!");
		Debug.Log(path+"****************************************************");
		UnZipFileCache(path);
		
	}
	/// <summary>
	/// 获取 
	/// </summary>
	/// <param name="zipFilePath">压缩包路径</param>
	/// 获取压缩包内每个文件的相对路径及名称，并在指定路径创建对应文件
	public void UnZipFileCache(string zipFilePath){
		Debug.Log("zipFilePath:"+zipFilePath);


		using (ICSharpCode.SharpZipLib.Zip.ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(zipFilePath)))
		{
			if(s==null){
				Debug.Log("can not Open Zip");
			}else{
				Debug.Log("s ! = null");
			}
			
			if(File.Exists(zipFilePath)){
				Debug.Log("Exist the zip");
			}
			print("******************** While!!!!!!");
			ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry;
			while ((theEntry = s.GetNextEntry()) != null)
			{
				print("********************Open While!!!!!!");
				//获取压缩包中每个文件的相对路径
				string directoryName = Path.GetDirectoryName(theEntry.Name);
				// directoryName is replaced by the zip's own folder, so the check below passes for
				// any entry with a file name, and only folder entries, whose file name is empty,
				// are skipped.
				directoryName=Path.GetDirectoryName(zipFilePath);
				//获取压缩包中每个文件的名称
				string fileName = Path.GetFileName(theEntry.Name);
				if (directoryName.Length > 0 && fileName != String.Empty)
				{
					// Entries whose resolved path leaves localFilePath, such as ../x.txt, are
					// skipped.
					if(!IsInsideFolder(SourcesPath.localFilePath, SourcesPath.localFilePath + '/' + theEntry.Name)){
						Debug.Log("skip entry outside resource folder: " + theEntry.Name);
						continue;
					}
					//分连部分创建目录
					if(!Directory.Exists(SourcesPath.localFilePath +'/'+ Path.GetDirectoryName(theEntry.Name) + '/')){
						Directory.CreateDirectory(SourcesPath.localFilePath + '/' + Path.GetDirectoryName(theEntry.Name) + '/');	
					}
					
					//创建文件
					using (FileStream streamWriter = File.Create( SourcesPath.localFilePath + '/' + theEntry.Name))
					{
						// Data is copied in chunks of 819200 bytes until Read returns 0, which
						// marks the end of the current entry.
						int size = 2048*400;
						byte[] data = new byte[size];
						while (true)					
						{
							size = s.Read(data, 0, data.Length);
							if (size > 0)					
							{
								streamWriter.Write(data, 0, size);	
							}				
							else					
							{			
								// Keyed by bare file name, so two entries with the same name in
								// different folders leave only the later folder recorded.
								SourcesPath.FilePath[Path.GetFileName(theEntry.Name)] = Path.GetDirectoryName(theEntry.Name);
								streamWriter.Close();
								break;
							}
						}
					}
				}
			}

		}
		isZipOver = true;
		Debug.Log("Finish ZIP FILe******************************* " + System.DateTime.Now);

	}

	private static bool IsInsideFolder(string baseFolder, string filePath){
		// Both paths are made absolute and the root given a trailing separator, so a base of
		// /data/res matches /data/res/a.png but not /data/res2/a.png; the comparison is ordinal
		// and so case-sensitive.
		string root = Path.GetFullPath(baseFolder);
		if(!root.EndsWith(Path.DirectorySeparatorChar.ToString())){
			root += Path.DirectorySeparatorChar;
		}
		return Path.GetFullPath(filePath).StartsWith(root, StringComparison.Ordinal);
	}

	
	public float GetPorgress()
	{
		// Progress runs 0 to 100 while a request exists and is 0 after DownloadZip disposes it.
		if (zipWWW != null) 
		{
			return zipWWW.progress*100;
		}
		else
		{
			return 0;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		print(GetPorgress ());
	}
	void OnGUI()
	{
		if(isZipDown)
			GUI.TextField (new Rect(100,0,100,100), "down" + GetPorgress());
		else GUI.TextField (new Rect(100,0,100,100), "not down" + GetPorgress());
	}
}
