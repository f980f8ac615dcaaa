/*
 * Serializable data holders for zombie spawning: spawn points with lists of waypoint paths, and
 * refresh waves listing zombie variants with zombiePro, zombieBlood and zombieAttack values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ZombieWay
{
	public List<Transform> way = new List<Transform>();
}

[Serializable]
public class ZombiePoint
{
	public Transform[] bornPoint;
	public List<ZombieWay> zombieWay = new List<ZombieWay>();
}

[Serializable]
public class ZombieVarPoint
{
	public string zombieVar;
	public int zombiePro;
    public int zombieBlood;
	public int zombieAttack;
}

[Serializable]
public class ZombieRefresh
{
	public int refreshCount;
	public ZombieVarPoint[] zombieRefresh;
}
