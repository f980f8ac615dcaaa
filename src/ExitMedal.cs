/*
 * Closes the slot panel on the medal screen, mirroring ExitLevels. It hides the panel and its win
 * and label objects and resets the reels to their first textures. It re-enables the colliders
 * BeginMedal disabled and clears BeginMedal.isClick_ so the lights blink again. It also sets
 * Eyes.change_ back to true.
 */
using UnityEngine;

public class ExitMedal : MonoBehaviour {
	public UISprite sprite;
	public GameObject Slotobj;
	public GameObject Ngold;
	public GameObject Ndiamond;
	public GameObject wingold;

	public GameObject windiamondone;

	public GameObject windiamondtwo;
	public GameObject goldlable;
	public GameObject diamondlable;
	public GameObject wingoldup;

	public GameObject windiamondoneup;

	public GameObject windiamondtwoup;
	public BoxCollider medalself;
	public BoxCollider back;
	public BoxCollider easy;
	public BoxCollider mid;
	public BoxCollider hard;
	public BoxCollider huodong;
	public UITexture tex_one;
	public UITexture tex_two;
	public UITexture tex_three;
	public Texture[] texture_one;
	public Texture[] texture_two;
	public Texture[] texture_three;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnPress(bool isPressed){
		if (isPressed) {
			sprite.alpha=0.3f;		
		}
		else {
			sprite.alpha=1.0f;
		}
	}
	void OnClick(){
		// While any of these three flags is set, the click does nothing.
		if(!GoldButton.isClick && !DiamonButtonOne.isClickOne && !DiamonButtonTwo.isClickTwo)
		{
			Slotobj.SetActive(false);
			Ngold.SetActive(false);
			Ndiamond.SetActive(false);
			wingold.SetActive(false) ;
			wingoldup.SetActive(false) ;
			windiamondone.SetActive(false) ;
			windiamondoneup.SetActive(false) ;
			windiamondtwo.SetActive(false) ;
			windiamondtwoup.SetActive(false) ;
			goldlable.SetActive(false) ;
			diamondlable.SetActive(false) ;
			// Each texture array needs at least one element, because index 0 is read.
			tex_one.mainTexture=texture_one[0];
			tex_two.mainTexture=texture_two[0];
			tex_three.mainTexture=texture_three[0];
			medalself.enabled=true;
			huodong.enabled=true;
			back.enabled = true;
			easy.enabled = true;
			mid.enabled = true;
			hard.enabled = true;
			BeginMedal.isClick_=false;
			Eyes.change_=true;
			
			// Thresholds of 10, 100 and 1000 spins each set their entry only once. For example,
			// 1200 spins sets all three.
			int spins=GameData.GetInt("SlotMachine");
			if(spins>=10&&GameData.GetInt("Military_37")==0)
			{
				GameData.SetInt("Military_37",1);
			}
			if(spins>=100&&GameData.GetInt("Military_38")==0)
			{
				GameData.SetInt("Military_38",1);
			}
			if(spins>=1000&&GameData.GetInt("Military_39")==0)
			{
				GameData.SetInt("Military_39",1);
			}
			// Given back here, after the unlock checks, much as BeginMedal took it away.
			LottoIn.isStart_=true;
		}
	}
}
