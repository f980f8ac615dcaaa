/*
 * Fetches the player's mail from receiveImei.php one second after start, shows it one message at a
 * time, and credits a mail's reward once the server confirms that mail's deletion. Mails are kept
 * as a queue: NextMail sends a receipt for the front mail and removes it, and SendMailReceipt adds
 * the gold or diamond reward only on a "delete_success" reply. The fetch reply begins with "0" or
 * "1" followed by "Mail" or "noMail"; on Android, a leading "1" calls the current activity's
 * SendHandelMessage with 12. After the five-character prefix, mails are separated by '/' and
 * fields by '#', in the order flag, content, type, reward.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public interface MailFunction
{
	void AddToPlayer(Mail _type);
}

public class UserMail : MonoBehaviour,MailFunction {
	public UILabel emailText;	
	public GameObject nextMail ;
	
	public GameObject mailView;
	
	public UILabel mailCountLable;
	
	private int totalMailCount = 0 ;
	
	public GameObject hasEmailFlag ;
	
	private List<Mail> userMail = new List<Mail>();
	private int readNum = 1 ;
	IEnumerator Start () {
		yield return new WaitForSeconds(1f);
		StartCoroutine(GetUserMail());
	}
	
	void Init(){
		totalMailCount = userMail.Count ;
		// The new-mail flag is shown only while mails remain.
		hasEmailFlag.active = !(totalMailCount == 0);
		mailCountLable.text = "剩余邮件：" + userMail.Count.ToString ();
		if(totalMailCount > 0){
			NoticeUp.instance.SetNoticeContent("你有"+totalMailCount.ToString()+"封新邮件，请注意查收！") ;
		}
	}
	
	IEnumerator GetUserMail(){
		if(Internal.isConnectInternal() ){
			#region This is true server
			string url = SourcesPath.BaseURL + "receiveImei.php" ;
			string path = 
				url
					+ "?" + "imei" + "=" + (BillListener.Instance.Imei ).ToString ()
					
					;
			
			#endregion
			if(path.StartsWith("http://")) {
			}
			else {
				path = "http://"+path ;
			}
			WWW www = new WWW(path) ;
			yield return www;
			if(www.error != null)//错误
			{
				Debug.Log("error");
			}
			else if(www.isDone){
				string result = www.text ;
				Debug.Log(result) ;
				// Both mail prefixes are five characters long, which is what the later
				// Substring(5) strips.
				if(result.StartsWith("0Mail") ||  result.StartsWith("1Mail")){
					
					if(result.StartsWith("0")){
						
					}
					else if(result.StartsWith("1")){
						if(Application.platform == RuntimePlatform.Android){
							using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
							{
								using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
								{
									jo.Call("SendHandelMessage" , 12 );
								}
							}
						}
					}
					// For example, "1Maila1#Hi#gold#50/a2#Yo#diamond#5" becomes two mails, the
					// first worth 50 gold and the second 5 diamonds.
					result = result.Substring(5) ;
					Debug.Log(result);
					Mail mail = new Mail();
					string[] mailtemp = result.Split('/') ;
					
					for(int i = 0; i < mailtemp.Length ;i++){
						// A segment needs exactly four '#'-separated parts to fill a Mail;
						// otherwise the Mail is still added, with empty fields.
						string[] mails = mailtemp[i].Split('#') ;
						
						Mail temp = new Mail(mails);
						userMail.Add(temp) ;
					}
					
					Init() ;
					
				}
				else if(result.StartsWith("0noMail") ||  result.StartsWith("1noMail")){
					
					if(result.StartsWith("0")){
						
					}
					else if(result.StartsWith("1")){
						if(Application.platform == RuntimePlatform.Android){
							using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
							{
								using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
								{
									jo.Call("SendHandelMessage" , 12 );
								}
							}
						}
					}
					
				}
			}
		}
		
	}
	
	void NextMail(){
		// The receipt coroutine keeps its own reference to the front mail, so removing it from the
		// list right after does not affect the receipt.
		StartCoroutine(SendMailReceipt(userMail[0]));
		userMail.RemoveAt(0);
		if(userMail.Count > 0){
			
			emailText.text = userMail[0].mailContent.ToString() ;
			mailCountLable.text = "剩余邮件：" + userMail.Count.ToString ();
		}
		else {
			NoMail() ;
		}
		readNum ++;
	}
	
	IEnumerator SendMailReceipt(Mail _mailNum){
		if(Internal.isConnectInternal() ){
			#region This is true server
			string url = SourcesPath.BaseURL + "receiveImei.php" ;
			string path = 
				url
					+ "?" + "imei" + "=" + (BillListener.Instance.Imei ).ToString ()
					+ "&" + "mailNum" + "=" + _mailNum.mailFlag.ToString ()
					;
			#endregion
			if(path.StartsWith("http://")) {
			}
			else {
				path = "http://"+path ;
			}
			WWW www = new WWW(path) ;
			yield return www;
			if(www.error != null)//错误
			{
				
			}
			else if(www.isDone){
				string result = www.text ;
				print(result) ;
				if(result == "delete_success"){
					
					Debug.Log("delete_success") ;
					// The reward is credited only after the server confirms the deletion; an error
					// or any other reply credits nothing.
					AddToPlayer(_mailNum);
					
				}
				else if (result == "delete_wrong"){
					Debug.Log("delete_wrong") ;
				}
			}
			www.Dispose() ;
			www = null ;
		}
		
	}
	
	void NoMail(){
		emailText.text = "\n您的邮件为空！";
		mailCountLable.text = "剩余邮件：" + userMail.Count.ToString ();
		nextMail.SetActive(false) ;
	}
	
	void ExitMailView(){
		mailView.SetActive(false) ;
		// Recomputes the flag from the mails still queued.
		hasEmailFlag.active = !(userMail.Count == 0);
	}
	
	void EnterMailView(){
		mailView.SetActive(true);
		if(userMail.Count > 0) {
			totalMailCount = userMail.Count;
			emailText.text = userMail[0].mailContent.ToString() ;
			if(userMail.Count != 0){
				nextMail.SetActive(true) ;
			}
			mailCountLable.text = "剩余邮件：" + userMail.Count.ToString ();
		}
		else {
			NoMail() ;
		}
	}
	
	void ReadToNext(){
		NextMail() ;
		print("Here will send a message to server: the mail is read");
	}
	public void AddToPlayer(Mail _type){
		Debug.Log ("This is mail addition");
		// Any type other than "gold" or "diamond" adds nothing. GameData is written directly, and
		// Economy's labels are not refreshed here.
		if(_type.getType.Equals("gold")){
			// The reward must parse as an int, otherwise int.Parse throws a FormatException.
			GameData.SetInt("gold" , GameData.GetInt("gold") + int.Parse(_type.reward)) ;
		}
		else if(_type.getType.Equals("diamond")){
			GameData.SetInt("diamond" , GameData.GetInt("diamond") + int.Parse(_type.reward)) ;
		}
	}

}
