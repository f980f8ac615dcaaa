/*
 * Holds one mail built from four fields: flag, content, reward type and amount; any other count
 * leaves the builders empty and the strings null.
 */
using UnityEngine;
using System.Text ;

public class Mail {

	public StringBuilder mailFlag = new StringBuilder() ;
	public StringBuilder mailContent = new StringBuilder() ;
	public string getType ;
	public string reward ;
	
	public Mail(){
	}
	
	public Mail(string[] _mail){
		if(_mail.Length == 4){
			mailFlag.Append(_mail[0]) ;
			mailContent.Append(_mail[1]) ;
			getType = _mail[2] ;
			reward = _mail[3];
		}
	}

}
