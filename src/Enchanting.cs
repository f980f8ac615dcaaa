/*
 * Lets the player choose an enchant slot for the item selected in a sibling LookAndBug component,
 * and stores the choice as an int under "Enchanting" followed by that item's index. Awake seeds
 * sixteen keys to 0 on first run and wires each slot's click to SelectEnchant. A stored 0 means no
 * enchant, and 1 to 3 match the sprite names in EnchantSlotName. Reflash shows the slots unlocked
 * by the GasBomb, Flame and BloodThirsty keys and hides the "Black" child of the chosen one, while
 * ReSet hides and disables the first three slots.
 */
using UnityEngine;

public class Enchanting : MonoBehaviour {
		
	public GameObject[] Enchant;
	
	bool is_open;
	int select_num;
	/// <summary>
	/// The index of a matching name is the value saved; entry 0 stands for no enchant.
	/// </summary>
	string[] EnchantSlotName = new string[] {string.Empty , "duqidan" , "huoyandan" , "lianjin"};
	
	void Start () {
		select_num = this.gameObject.GetComponent<LookAndBug>().select_num;
	}
	void Awake () {
		// Only the first key is checked before all sixteen are seeded.
		if(!GameData.HasKey("Enchanting0")){
			Reset() ;
		}
		for(int i = 0 ; i < Enchant.Length ; i ++){
			UIEventListener.Get(Enchant[i]).onClick = SelectEnchant ;
		}
	}
	
	void Reset () {
		GameData.SetInt("Enchanting0" , 0) ;
		GameData.SetInt("Enchanting1" , 0) ;
		GameData.SetInt("Enchanting2" , 0) ;
		GameData.SetInt("Enchanting3" , 0) ;
		GameData.SetInt("Enchanting4" , 0) ;
		GameData.SetInt("Enchanting5" , 0) ;
		GameData.SetInt("Enchanting6" , 0) ;
		GameData.SetInt("Enchanting7" , 0) ;
		GameData.SetInt("Enchanting8" , 0) ;
		GameData.SetInt("Enchanting9" , 0) ;
		GameData.SetInt("Enchanting10" , 0) ;
		GameData.SetInt("Enchanting11" , 0) ;
		GameData.SetInt("Enchanting12" , 0) ;
		GameData.SetInt("Enchanting13" , 0) ;
		GameData.SetInt("Enchanting14" , 0) ;
		GameData.SetInt("Enchanting15" , 0) ;

	}
	
	void SelectEnchant(GameObject select){
		// Acts only when the GameData value under the selected item's ButtonName entry is
		// positive.
		if(GameData.GetInt(LookAndBug.ButtonName[this.gameObject.GetComponent<LookAndBug>().select_num]) > 0){
			// The slot is identified by its Texture child's sprite name, not by its position in
			// Enchant.
			string slotName = select.transform.FindChild("Texture").GetComponent<UISprite>().spriteName;
			for(int i = 0 ; i < 4 ; i++) {
				if(slotName.Equals(EnchantSlotName[i])) {
					// Reads the current selection at click time rather than the value cached in
					// Start.
					select_num = this.gameObject.GetComponent<LookAndBug>().select_num;
					GameData.SetInt("Enchanting"+select_num, i);
					Reflash(select_num);
				}
			}
		}
		
	}
	void OnEnable () {
	}
	public void MilitaryReflash(int military) {
		int slot = -1;
		// Maps military values 3, 4 and 6 to slots 0, 1 and 2; any other value leaves slot at -1
		// and nothing changes.
		if (military == 3) {
			slot = 0;
		}
		if (military == 4) {
			slot = 1;
		}
		if (military == 6) {
			slot = 2;
		}
		if (slot >= 0) {
			Enchant[slot].transform.FindChild("Texture").gameObject.SetActive(true);
			Enchant[slot].transform.FindChild("Black").gameObject.SetActive(true);
			Enchant[slot].collider.enabled = true;
			
		}
	}
	public void Reflash(int n) {
		if(GameData.GetInt("GasBomb") != 0){
			Enchant[0].transform.FindChild("Texture").gameObject.SetActive(true);
			Enchant[0].transform.FindChild("Black").gameObject.SetActive(true);
			Enchant[0].collider.enabled = true;
		}
		if(GameData.GetInt("Flame") != 0){
			Enchant[1].transform.FindChild("Texture").gameObject.SetActive(true);
			Enchant[1].transform.FindChild("Black").gameObject.SetActive(true);
			Enchant[1].collider.enabled = true;
		}
		if(GameData.GetInt("BloodThirsty") != 0){
			Enchant[2].transform.FindChild("Texture").gameObject.SetActive(true);
			Enchant[2].transform.FindChild("Black").gameObject.SetActive(true);
			Enchant[2].collider.enabled = true;
		}
		if(GameData.GetInt("Enchanting"+n) != 0){
			// The saved value is one ahead of the Enchant index: a saved 2 ("huoyandan") hides
			// Black on Enchant[1].
			Enchant[GameData.GetInt("Enchanting"+n)-1].transform.FindChild("Black").gameObject.SetActive(false);		
		}	
	}
	
	public void ReSet () {
		// Only the first three slots are hidden and made unclickable.
		Enchant[0].transform.FindChild("Texture").gameObject.SetActive(false);
		Enchant[0].transform.FindChild("Black").gameObject.SetActive(false);
		Enchant[0].collider.enabled = false;
		
		Enchant[1].transform.FindChild("Texture").gameObject.SetActive(false);
		Enchant[1].transform.FindChild("Black").gameObject.SetActive(false);
		Enchant[1].collider.enabled = false;
		
		Enchant[2].transform.FindChild("Texture").gameObject.SetActive(false);
		Enchant[2].transform.FindChild("Black").gameObject.SetActive(false);
		Enchant[2].collider.enabled = false;
		
		
	}
	void Update () {
	}
}
