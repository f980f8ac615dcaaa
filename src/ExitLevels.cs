/*
 * Closes the slot panel on the levels screen and puts that screen back into its idle state. It
 * hides the panel and its win and label objects and resets the three reel textures to their first
 * entries. It then re-enables the colliders that BeginLevels disabled and clears
 * BeginLevels.isClick_levels, which restarts the blinking. Last, it unlocks three entries by the
 * stored SlotMachine count and saves them.
 */
using UnityEngine;

public class ExitLevels : MonoBehaviour {
	public GameObject slotobj;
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

	public BoxCollider slot_rockbutton;
	public BoxCollider back;
	public BoxCollider smallOne;
	public BoxCollider smallTwo;
	public BoxCollider smallThree;
	public BoxCollider smallFour;
	public BoxCollider smallFive;
	public BoxCollider smallSix;
	public BoxCollider go;
	public BoxCollider Bossgo;
	public BoxCollider huodong;
	public UISprite sprite;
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
			slotobj.SetActive(false);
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
			// Each texture array needs at least one element. Index 0 is the image the reels show
			// at rest.
			tex_one.mainTexture=texture_one[0];
			tex_two.mainTexture=texture_two[0];
			tex_three.mainTexture=texture_three[0];
			slot_rockbutton.enabled=true;
			back.enabled = true;
			smallOne.enabled = true;
			smallTwo.enabled = true;
			smallThree.enabled = true;
			smallFour.enabled = true;
			smallFive.enabled = true;
			smallSix.enabled = true;
			go.enabled = true;
			Bossgo.enabled = true;
			huodong.enabled=true;
			BeginLevels.isClick_levels=false;
			LottoIn.isStart_=true;
			
			// Each threshold sets its entry only once. With spins = 150, Military_37 and
			// Military_38 become 1 and Military_39 stays 0.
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
			
			// Writes the stored changes, including any entries set above.
			GameData.Flush();
		}
	}
}
