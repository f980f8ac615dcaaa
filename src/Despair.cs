/*
 * Turns its enemy green, doubles health and max health, halves move and walk speed, and multiplies
 * damage by five.
 */
using UnityEngine;

public class Despair : Special {	
	void Awake()
	{
		color=Color.green;
		Colored();		
		enemy.attributes.health*=2;
		enemy.healthMax*=2;
		enemy.mainSpeed*=0.5f;
		animation["walk"].speed*=0.5f;
		enemy.attributes.damage*=5;
	}	
	void Update () {
		
	}
}
