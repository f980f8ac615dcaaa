/*
 * Moves a dropped surprise toward endPos and then runs the handler named by method. Start picks
 * the item by weighted chance, lets fixed tutorial levels override that pick, and starts the move
 * tween. Weapons also get a scale tween. surprise, endPos, speed and method must all be set before
 * Start.
 */
using UnityEngine;

public class PickUpProp : MonoBehaviour {
    public SurpriseSimple surprise { get; set; }
    public Vector3 endPos { get; set;}
    public string method { get; set; }
    public float speed { get; set; }

    // Use this for initialization
    void Start () {
        int[] weights = new int[] {15,30,30,25};
        //品质弥补
        string[] names = new string[] { "15", "10", "11", "14" };

        // Range gives 0..99 and the weights sum to 100, so the loop always breaks: 0-14 picks
        // "15", 15-44 "10", 45-74 "11", 75-99 "14"; e.g. 50 leaves 35, 5, then -25 at index 2.
        int p = UnityEngine.Random.Range(0,100);

        int i = 0;
        for ( ; i != weights.Length ; ++i) {
            p -= weights[i];

            if (p < 0)
                break;
        }
        surprise.name = names[i];

        //新手教程应该出AKm
        if (GameData.GetInt("BigLevel") == 1) {
            surprise.name = "3";
        }
        
        //新手教程直升机应该出左轮
        if (GameData.GetInt("BigLevel") == 2 && GameData.GetInt("SmallLevel") == 2) {
            surprise.name = "7";
        }
        
        float time = Vector3.Distance(transform.position, endPos) / speed;
        UITweener t = TweenPosition.Begin(gameObject, time, endPos);
        t.delay = 0.25f;
        t.method = UITweener.Method.EaseIn;

        if (surprise.type.Equals("Weapon"))
        {
            t = TweenScale.Begin(gameObject, time, new Vector3(2, 1, 2));
            t.delay = 0.25f;
            t.method = UITweener.Method.EaseIn;
        }

        // The extra 0.25 matches the tween delay, so the handler runs as movement ends.
        Invoke(method, time + 0.25f);
    }

    void PickProp() {
        TotalManager.instance.PickProp(surprise.name);

        NGUITools.PlaySound(Resources.Load("Audio/Sound/pickup") as AudioClip);
        Destroy(gameObject);
    }

    void PlusHealth() {
        if (Defense.instanse.health < Defense.instanse.healthMax) {
            // Here the surprise name is parsed as the heal amount, and nothing is added at full
            // health.
            Defense.instanse.health += int.Parse(surprise.name);

            if (Defense.instanse.health > Defense.instanse.healthMax) {
                Defense.instanse.health = Defense.instanse.healthMax;
            }
        }

        Destroy(gameObject,1.5f);
    }

    // Update is called once per frame
    void Update () {

    }
}
