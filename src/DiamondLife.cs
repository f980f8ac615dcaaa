/*
 * A click spends 2 diamonds to restore 200 health, capped at healthMax. This happens only when
 * health is below maximum and the state is RUN or Guide. If diamonds are short, prompt 1 opens
 * instead.
 */
using UnityEngine;

public class DiamondLife : MonoBehaviour
{
 
	void Start () {		
	}
	
	void Update () {
	}

    void OnClick()
    {    
        if(Defense.instanse.health < Defense.instanse.healthMax &&  GameData.GetInt("diamond")>=2)
        {
           
            if (TotalManager.GAMESTATE == GameState.RUN || TotalManager.GAMESTATE == GameState.Guide)
            {              
                Defense.instanse.health += 200;              
                int diamonds = GameData.GetInt("diamond");
                diamonds -= 2;          
                GameData.SetInt("diamond",diamonds);
                ShowNum.Instance.ShowDiamond(diamonds);
                // The cap is applied after adding. For example, 950 of 1000 becomes 1150 and then
                // 1000, and the full 2 diamonds are still charged.
                if (Defense.instanse.health > Defense.instanse.healthMax)
                {
                    Defense.instanse.health = Defense.instanse.healthMax;
                }
            }
        }
        else if (Defense.instanse.health < Defense.instanse.healthMax && GameData.GetInt("diamond") < 2)
        {
            Prompt.instance.OpenPrompt(1);
        }
    }
}
