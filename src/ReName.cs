/*
 * A coroutine that sends a new player name to rename.php along with the BillListener Imei value,
 * making at most three attempts. Each attempt records its outcome in reNameState. A
 * "rename_success" reply or having no connection ends the loop early, while an error, a
 * "rename_wrong" reply or any other text leads to another attempt. The coroutine returns nothing;
 * the state field is its only result.
 */
using UnityEngine;
using System.Collections;

public class ReName : MonoBehaviour {

	private enum ReNameState {START ,RENAMEING , FAILD ,SUCCESS , NONET}

	private ReNameState reNameState;
	
	IEnumerator RigisterName (string _name) {
		int sendMessageCount = 3 ;
		while(sendMessageCount > 0){
			sendMessageCount -- ;
			if(Internal.isConnectInternal() ){
				reNameState = ReNameState.RENAMEING ;
				string url = SourcesPath.BaseURL + "rename.php" ;
				string path = 
					
					url
					+ "?" + "imei" + "=" + (BillListener.Instance.Imei ).ToString()
					+ "&" + "name" + "=" + WWW.EscapeURL(_name)
					
					;
				
				// Adds the scheme only when the base URL lacks it.
				if(path.StartsWith("http://")) {
				}
				else {
					path = "http://"+path ;
				}
				WWW www = new WWW(path) ;
				yield return www;
				if(www.error != null)//错误
				{
					Debug.Log("www false");
					reNameState = ReNameState.FAILD;
				}
				else if(www.isDone){
					Debug.Log("Success");
					string result = www.text ;

					if(result == "rename_success"){
						reNameState = ReNameState.SUCCESS;
					}
					else if (result == "rename_wrong"){
						reNameState = ReNameState.FAILD;
					}
				}
				www.Dispose() ;
				www = null ;
			}
			else {
				reNameState = ReNameState.NONET ;
			}
			#region
			// For example, an error followed by a success sends two requests, and having no
			// connection on the first try sends none.
			if (reNameState == ReNameState.SUCCESS || reNameState == ReNameState.NONET) {
				break ;
			}
			#endregion -
			
		}
		
	}
}
