/*
 * Shows BufferEnemy kills over a per-military-level cap, treating level 0 as 1. Until the guide
 * reaches step 11 or NewbieAll is 1, the label stays frozen and the cap becomes 5000.
 */
using UnityEngine;

	public class UIRage : MonoBehaviour
	{
		private UILabel
			lable;
		//初始值为0
		public static int MaxBufferEnemy = 0;
	private int MilitaryLevel;
	public short []MaxBuff = new short[11]{50,100,150,150,200,200,200,250,250,250,300};
		private bool is_open = false;

		// Use this for initialization
		void Start()
		{
		}

		void Awake()
		{
			lable = GetComponent<UILabel>();
		MilitaryLevel = GameData.GetInt("MilitaryLevel");
		if(MilitaryLevel == 0)
		{
			MilitaryLevel = 1;
		}
		MaxBufferEnemy = MaxBuff[MilitaryLevel-1];
		if(GameData.GetInt("NewbieGuide") >= 11 || GameData.GetInt("NewbieAll") == 1)
		{
			is_open = true;
		}else
		{
			lable.text = "0/" + MaxBufferEnemy;
			// The label keeps the level's real cap; only the shared static value changes.
			MaxBufferEnemy = 5000;
		}
		}
		void Update()
		{
		if(is_open)
		  lable.text = GameData.GetInt("BufferEnemy").ToString() + "/" + MaxBufferEnemy;

		}
	}
