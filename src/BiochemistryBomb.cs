/*
 * Flies toward the tower position captured at Start, moving only while the game is running.
 */
using UnityEngine;

public class BiochemistryBomb : MonoBehaviour {

    Vector3 speed;

	// Use this for initialization
	void Start () {
        speed = TotalManager.instance.towerPosition.position - transform.position;

        transform.rotation = Quaternion.FromToRotation(Vector3.forward, speed);
	}
	
	// Update is called once per frame
	void Update () {
        if (TotalManager.GAMESTATE == GameState.RUN)
        {
            // speed is the whole starting offset, so the bomb covers it in about one second.
            transform.position = transform.position + speed * Time.deltaTime;
            if (Vector3.Distance(transform.position, TotalManager.instance.towerPosition.position) < 1)
            {
                TowerControl.ResetFrozen(3f);
                Destroy(gameObject);
            }
        }
	}
}
