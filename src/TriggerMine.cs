/*
 * Arms a bobbing land mine that explodes when any listed enemy comes within 0.6 units. The
 * explosion damages every enemy within 1.5 units, then the mine destroys itself.
 */
using UnityEngine;

public class TriggerMine : MonoBehaviour {
    public GameObject boom;
    int damage;
	// Use this for initialization
	void Start () {
	    // The stored value is truncated to an int, and 0 falls back to 300.
	    damage = (int)GameData.GetFloat ("mine");
		if (damage == 0) {
			damage = 300;
		}
	    // Ping-ponging between the start point and 0.1 below it makes a one-second bob.
	    TweenPosition t = TweenPosition.Begin (gameObject, 1f, transform.position + new Vector3 (0f, -0.1f, 0f));
		t.style = UITweener.Style.PingPong;
	}
	
	// Update is called once per frame
	void Update () {
        for (int i = 0; i < ProduceEnemy.enemyArray.Count; ++i) {
            if (Vector3.Distance (transform.position, ProduceEnemy.enemyArray [i].transform.position) < 0.6f) {
                MineBoom ();
                // Break because MineBoom destroys the mine, so one trigger causes one explosion.
                break;
            }
        }
	}

    public void MineBoom() {
        for (int i = 0; i < ProduceEnemy.enemyArray.Count; ++i) {
            if (Vector3.Distance (transform.position, ProduceEnemy.enemyArray [i].transform.position) < 1.5f && ProduceEnemy.enemyArray [i].hitDamage != null) {
				ProduceEnemy.enemyArray [i].hitDamage (damage);
			}
		}
        NGUITools.PlaySound(Resources.Load("Audio/Sound/mineBoom") as AudioClip);
        GameObject clone = Instantiate(boom, transform.position, boom.transform.rotation) as GameObject;
		Destroy (clone, 5.0f);
        boom = null;

		Destroy (gameObject);
    }
}
