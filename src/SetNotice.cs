/*
 * Two coroutines that report a message id to getAnnouncement.php with the BillListener Imei value,
 * differing only in the flag parameter, "user" or "system". Each makes one request when connected
 * and sets setState to SUCCESS only for the exact reply "success"; an error or any other text sets
 * FAILD. Without a connection nothing is sent and the state keeps its previous value.
 */
using UnityEngine;
using System.Collections;

public class SetNotice : MonoBehaviour {

	private enum SetNoticeState {START , SETTING , FAILD , SUCCESS}

	private SetNoticeState setState ;

	public IEnumerator SetNoticeToWWW(string messageId){
		if(Internal.isConnectInternal() ){
			setState = SetNoticeState.SETTING ;
			string url = SourcesPath.BaseURL + "getAnnouncement.php" ;
			string path = 
				
				url
					+ "?" + "messageId" + "=" + messageId
					+ "&" + "imei" + "=" + (BillListener.Instance.Imei ).ToString()
					+ "&" + "flag" + "=" + "user"
					
					;
			
			if(path.StartsWith("http://")) {
			}
			else {
				path = "http://"+path ;
			}
			WWW www = new WWW(path) ;
			yield return www;
			// Logs the reply text before the error check, so failed requests are logged too.
			Debug.Log (www.text);
			if(www.error != null)//错误
			{
				setState = SetNoticeState.FAILD;
			}
			else if(www.isDone)
			{
				if (www.text == "success") {
					setState = SetNoticeState.SUCCESS;
				} else {
					setState = SetNoticeState.FAILD;
				}
			}
			www.Dispose() ;
			www = null ;
		}
		
	}
	public IEnumerator SetNoticeToWWWServer(string messageId){
		if(Internal.isConnectInternal() ){
			setState = SetNoticeState.SETTING ;
			string url = SourcesPath.BaseURL + "getAnnouncement.php" ;
			string path = 
				
				url
					+ "?" + "messageId" + "=" + messageId
					+ "&" + "imei" + "=" + (BillListener.Instance.Imei ).ToString()
					+ "&" + "flag" + "=" + "system"
					
					;
			
			if(path.StartsWith("http://")) {
			}
			else {
				path = "http://"+path ;
			}
			WWW www = new WWW(path) ;
			yield return www;
			// The same handling as the "user" variant, without logging the reply.
			if(www.error != null)//错误
			{
				setState = SetNoticeState.FAILD;
			}
			else if(www.isDone){
				if (www.text == "success") {
					setState = SetNoticeState.SUCCESS;
				} else {
					setState = SetNoticeState.FAILD;
				}
				
			}
			www.Dispose() ;
			www = null ;
		}
		
	}
}
