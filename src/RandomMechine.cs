/*
 * Decides which surprise props a level can drop and in which waves. Init reads the Surprise XML
 * resource, where Surprise children become weighted candidates; a weapon node first draws one
 * weapon name by weight. The Level child named after the current level supplies a list of waves.
 * GetRandomSur draws one distinct candidate per wave, and GetCurrectSurprise hands them out during
 * play with a chance that depends on level progress.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SurpriseSimple
{
	public string type = string.Empty;
	public string name = string.Empty;
}
	
public class SurpriseBase
{
	public int probability;
	public SurpriseSimple baseInfo = new SurpriseSimple();
	
	public SurpriseBase(){}
	
	public SurpriseBase
		(
			string _surpriseType,
			string _surpriseName,
			int _surpriseAppearWave)
	{
		baseInfo.type = _surpriseType;
		baseInfo.name = _surpriseName;
	}
}

public class RandomMechine : MonoBehaviour {

	List<SurpriseSimple> surpriseList = new List<SurpriseSimple>();
	//-Appear SurpriseProp in wave from waveList[i]
	List<int> surpriseWave = new List<int>();

	void Start () {
		// The key joins both numbers with no separator, so BigLevel 1 and SmallLevel 3 look for an
		// element named Level13.
		Init ("Level" + GameData.GetInt ("BigLevel").ToString() + GameData.GetInt ("SmallLevel").ToString());
	}
	
	void Update () {
	}

	static float[] proAppear = new float[]{0.05f,0.1f,0.05f};

	public void Init(string _level)
	{
		XmlDocument actionXml = new XmlDocument();
		TextAsset temptext = Resources.Load("XmlData/Surprise/Surprise") as TextAsset;
		actionXml.LoadXml(temptext.text);
		temptext = null;
		
		XmlNode levelNode = actionXml.SelectSingleNode ("XmlInfo");
		List<SurpriseBase> selectNow = new List<SurpriseBase>();
		
		//-Load in all data
		foreach(XmlNode sub in levelNode.ChildNodes)
		{
			if(sub.Name == "Surprise")
			{
				//-Get Surprise node
				foreach(XmlElement surNode in sub.ChildNodes)
				{
					SurpriseBase single = new SurpriseBase();
					if(surNode.GetAttribute("type") == "Weapon")
					{
						//如果是武器的话就要加上权值
						string[] tempString = surNode.GetAttribute("data").Split(new char[]{','});
						// data holds name,weight pairs such as "a,30,b,70". An odd token count
						// skips the node, and a weight that cannot be parsed counts as 0.
						if(tempString.Length % 2 == 0)
						{
							string[] weaponName = new string[tempString.Length / 2];
							int[] weaponPro = new int[tempString.Length / 2];
							
							for(int iw = 0; iw < tempString.Length; iw += 2)
							{
								weaponName[iw/2] = tempString[iw];
								try
								{
									weaponPro[iw/2] = int.Parse(tempString[iw + 1]);
								}
								catch(Exception)
								{
									weaponPro[iw/2] = 0;
								}
							}
							
							int tempWeaponNum = GetRandom(weaponPro);
							// A weapon node whose weights never reach the roll gets -1 and is left
							// out.
							if(tempWeaponNum != -1)
							{
								single.baseInfo.name = weaponName[tempWeaponNum];
								single.baseInfo.type = surNode.GetAttribute("type");
								single.probability = int.Parse(surNode.GetAttribute("probability"));
								selectNow.Add(single);
							}
						}
					}
					else
					{
						//如果不是武器就加下面这些
						single.baseInfo.name = surNode.GetAttribute("type");
						single.baseInfo.type = surNode.GetAttribute("type");
						try
						{
							single.probability = int.Parse(surNode.GetAttribute("probability"));
							selectNow.Add(single);
						}
						catch(Exception){}
					}
					
				}
			}
			else if(sub.Name == "Level")
			{
				string levelName = _level;

				foreach(XmlElement levelNode2 in sub.ChildNodes)
				{
					if(levelNode2.Name == levelName)
					{
						string[] temString = levelNode2.GetAttribute("wave").Split(new char[]{','});
						for(int iw = 0; iw < temString.Length; iw++)
						{
							try
							{
								surpriseWave.Add(int.Parse(temString[iw]));
							}
							catch(Exception){}
						}
						break;
					}
				}
			}
		}
		//-Random select
		surpriseList = GetRandomSur (selectNow, surpriseWave);
	}

	private int GetRandom(int[] _pro)
	{
		// Dividing a roll of 0 to 999999 by 10000 gives 0 to 99, so weights act as percentages.
		// With weights 30,50,20, a roll of 45 passes 30, falls under 80 and returns 1. When
		// weights sum to less than 100, rolls at or above the sum return -1.
		int random = UnityEngine.Random.Range (0, 1000000);
		random /= 10000;
		int temppro = 0;
		for(int i = 0; i < _pro.Length; i++)
		{
			temppro += _pro[i];
			if(random < temppro)
			{
				return i;
			}
		}
		return -1;
	}
	/// <summary>
	/// Gets the random sur.
	/// -Random get the surprise in weapon,
	/// -the number is defined in surpriseWave
	/// </summary>
	/// <returns>
	/// -The random sur</returns>
	/// <param name="select">Select.</param>
	/// <param name="_wave">_wave</param>
	List<SurpriseSimple> GetRandomSur (List<SurpriseBase> select, List<int> _wave)
	{
		List<SurpriseSimple> singleList = new List<SurpriseSimple>();
		int totalP = 0;
		//-Get the total probability
		for (int i = 0; i < select.Count; i++) {
			totalP += select[i].probability;
		}

		for(int iii = 0; iii < _wave.Count; iii++)
		{
			// Scaling by 1000 and dividing back gives x from 0 to totalP-1. With probabilities
			// 10,30,60, an x of 25 falls under 40 and picks the second.
			int x = UnityEngine.Random.Range(0, totalP * 1000);
			x /= 1000;
			int temp = 0;
			for(int i = 0; i < select.Count; i++)
			{
				temp += select[i].probability;
				
				if(x < temp)
				{
					singleList.Add(select[i].baseInfo);
					//-Remove the probability
					totalP -= select[i].probability;
					//-dont get it again
					select.RemoveAt(i);
					break;
				}
			}
		}
		return singleList;
	}

	/// <summary>
	/// Gets the currect surprise. Mainly in ActionManager.cs
	/// -will return null or
	/// -array surprise structure include name and type
	/// -if null just means nothing generate for this time
	/// </summary>
	/// <returns>
	/// The currect surprise.
	/// </returns>
	/// <param name='_wave'>
	/// _wave.
	/// </param>
	public SurpriseSimple GetCurrectSurprise(int _wave, int currectWaveCount, int totalWaveCount)
	{
		SurpriseSimple surprise = null;
		// Each wave stays paired with the surprise at the same index, and RemoveAt on both lists
		// keeps them aligned.
		if (surpriseWave.Count == surpriseList.Count)
		{
			for(int i = 0; i < surpriseWave.Count && surprise == null; i++)
			{
				// Every entry whose wave has been reached gets its own roll until one hits, so one
				// call returns at most one surprise.
				if (surpriseWave[i] <= _wave)
				{
					int random = UnityEngine.Random.Range(0, 1000000);
					// Wave 4 of 10 gives 0.4, the middle third, so a hit needs a roll under
					// 100000, a 10% chance. A total of zero gives Infinity or NaN, and both fall
					// to the last branch.
					float progress = (float)currectWaveCount / totalWaveCount;
					if(progress <= 0.33333f)
					{
						if (random < 1000000f * proAppear[0]) 
						{
							surprise = surpriseList[i];
							surpriseList.RemoveAt(i);
							surpriseWave.RemoveAt(i);
						}
					}
					else if(progress > 0.33333f && progress <= 0.66666f)
					{
						if (random < 1000000f * proAppear[1]) 
						{
							surprise = surpriseList[i];
							surpriseList.RemoveAt(i);
							surpriseWave.RemoveAt(i);
						}
					}
					else
					{
						if (random < 1000000f * proAppear[2]) 
						{
							surprise = surpriseList[i];
							surpriseList.RemoveAt(i);
							surpriseWave.RemoveAt(i);
						}
					}
				}
			}
		}
		return surprise;
	}
}
