using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BattleTests : Game
{
	[Fact]
	public void Smoke()
	{
		BattleScene.Build(1, 1);
		StreamWriter w = new StreamWriter("/tmp/smoke.txt");
		EngineHost.Run(0.2f);
		w.WriteLine("screen " + Camera.main.WorldToScreenPoint(new Vector3(0, 0, 5)));
		BattleScene.Hold(new Vector3(0, 0, 5));
		for (int i = 0; i < 30; i++) {
			EngineHost.Step(0.05f);
			w.WriteLine("t=" + Time.time + " gold " + GameData.GetInt("gold") + " bullets " + UnityEngine.Object.FindObjectsOfType(typeof(BaseBullet)).Length);
		}
		foreach (BaseBullet b in UnityEngine.Object.FindObjectsOfType(typeof(BaseBullet))) w.WriteLine(b.transform.position + " " + b.moveDirection);
		BattleScene.Release();
		EngineHost.Run(0.5f);
		w.WriteLine("gold " + GameData.GetInt("gold"));
		foreach (string l in EngineHost.Log) w.WriteLine(l);
		w.Close();
	}
}
