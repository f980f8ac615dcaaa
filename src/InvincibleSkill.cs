/*
 * Spends 1 diamond to raise a shield effect by scaling an instance to 2. The shield lasts for the
 * stored "mine" value in seconds, after which Close scales it back to 0. A 5-second cooldown
 * follows, shown by the sprite fill falling from 1 to 0. The cooldown advances only while the
 * state is RUN and Defense has no invincibility time left.
 */
using UnityEngine;

public class InvincibleSkill : MonoBehaviour
{
    /// <summary>
    /// 无敌buff
    /// </summary>
    public GameObject invincible;
    public UISprite sprite;
    private bool is_ready = false;
    private float time = 5;
    private float currentTime = 5;

    void Start()
    {
        // Replaces the prefab reference with a scene instance, so Open and Close scale the copy.
        invincible = Instantiate(invincible) as GameObject;
        currentTime = time;
    }

    void Update()
    {
        if (!is_ready && Defense.instanse.invincibleTime <= 0 && TotalManager.GAMESTATE == GameState.RUN)
        {
            currentTime -= Time.deltaTime;
            // For example, 2.5 seconds left of 5 gives a fill of 0.5.
            sprite.fillAmount = currentTime / time;
            if(currentTime <=0)
            {
                is_ready = true;
            }
        }
    }


    void OnClick()
    {
        if (GameData.GetInt("diamond") >= 1 && is_ready && TotalManager.GAMESTATE == GameState.RUN)
        {
            GameData.SetInt("diamond", GameData.GetInt("diamond") - 1);
            Open();
            BillListener.Instance.CallUmeng("Use_baohu");//发送护盾使用的友盟
            Defense.instanse.invincibleTime = GameData.GetFloat("mine");

            // A still-pending Close is dropped so that only the newly set duration ends the
            // shield.
            if(IsInvoking("Close"))
            {
                CancelInvoke("Close");
            }
            Invoke("Close", Defense.instanse.invincibleTime);
            sprite.fillAmount = 1;
            is_ready = false;
            currentTime = time;
        }
        else if (GameData.GetInt("diamond") < 1 && is_ready && TotalManager.GAMESTATE == GameState.RUN)
        {
            Prompt.instance.OpenPrompt(1);
        }

        
    }

    void Open()
    {
        UITweener tweener = TweenScale.Begin(invincible, 0.25f, new Vector3(2, 2, 2));
        tweener.method = UITweener.Method.EaseIn;
    }

    void Close()
    {
        UITweener tweener = TweenScale.Begin(invincible, 0.25f, new Vector3(0, 0, 0));
        tweener.method = UITweener.Method.EaseOut;
    }
}
