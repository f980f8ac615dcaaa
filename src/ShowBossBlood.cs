using UnityEngine;

/// <summary>
/// Fills the boss health bar and shows or hides the danger message for boss events.
/// </summary>
public class ShowBossBlood : MonoBehaviour
{
    public UISprite blood;
    public UILabel tips;

    //只是替身
    BaseBoss boss;

    public ProduceBoss.BossEvent tipsEvent { get; set; }

    // Use this for initialization
    void Start()
    {
        // Only valid when the producer is a ProduceBoss with a boss already created.
        boss = ((ProduceBoss)ProduceEnemy.instance).currentBoss;
        boss.bossBlood = this;
    }

    // Update is called once per frame
    void Update()
    {
        blood.fillAmount = (float)boss.attributes.health / boss.healthMax;

        // Tips opened for an event close when that event ends.
        if(tipsEvent != null && tipsEvent.isEnd)
        {
            CloseTips();
            tipsEvent = null;
        }
    }

    public void OpenTips(string text)
    {
        tipsEvent = boss.currentEvent;
        TotalManager.instance.ShowDanger(text);
        // An event-bound tip has no timer, so a timed close left over from an earlier tip is
        // cancelled.
        if (IsInvoking("CloseTips"))
            CancelInvoke("CloseTips");
        
    }
    public void OpenTips(string text,float time)
    {
        tipsEvent = null;
        TotalManager.instance.ShowDanger(text);
        // A close still pending from an earlier timed tip would hide this one early.
        CancelInvoke("CloseTips");
        Invoke("CloseTips", time);
    }

    public void CloseTips()
    {
        TotalManager.instance.CloseMessage();
    }
}
