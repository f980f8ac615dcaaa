using UnityEngine;

public class Rampage : Special
{

	// Use this for initialization
	void Awake () 
    {
        // Red tint marks a rampaging enemy.
        this.color = Color.red;
        Colored();

        // Animation speed doubles along with move speed so the walk cycle matches the faster
        // movement.
        animation["walk"].speed = animation["walk"].speed * 2;
        enemy.mainSpeed *= 2;
        enemy.attributes.damage *= 2;
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

}
