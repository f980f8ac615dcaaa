/*
 * Shows ten stat bonuses as percentage labels. Start reads seven stored rates into a ten-slot
 * table, and Refresh copies that table into ReallyRate, adds the rate of each of three buffers to
 * the slot its buffer type indexes, and writes the labels. Refresh is public, so other code can
 * change BufferArray and call it again to update the labels.
 */
using UnityEngine;

public class ShowRate : MonoBehaviour {

		public UILabel[] label;
		/// <summary>
		/// Start replaces these three entries with fresh instances.
		/// </summary>
		public BufferType[] BufferArray=new BufferType[3];
		float[] Rate=new float[10];
		float[] ReallyRate=new float[10];
		/// <summary>
		/// Label i reads its prefix from labelPrefix[i], so label must hold at most ten entries in this
		/// order.
		/// </summary>
		string[] labelPrefix={"攻击加成: ","血量增加: ","闪避几率: ","反击几率: ","开火速度: ","暴击几率: ","击晕几率: ","穿透几率: ","金币加成: ","冷却缩减: "};
		// Use this for initialization
		void Start () {
				for(int i=0;i<3;i++)
						BufferArray[i]=new BufferType();
				for(int i=0;i<10;i++)
						{
								Rate[i]=0;
								ReallyRate[i]=0;
						}
				// Slots 1, 8 and 9 have no stored value and stay 0.
				Rate[3]=GameData.GetFloat("refelect_rate");
				Rate[6]=GameData.GetFloat("stun_rate");
				Rate[0]=GameData.GetFloat("damege_up");
				Rate[4]=GameData.GetFloat("fire_speed");
				Rate[7]=GameData.GetFloat("penetrate_rate");
				Rate[2]=GameData.GetFloat("dodge_rate");
				Rate[5]=GameData.GetFloat("crit_rate");
				Refresh();
		}
	
		// Update is called once per frame
		void Update () {
	
		}
		public void Refresh()
		{
				for(int i=0;i<10;i++)
						ReallyRate[i]=Rate[i];
				// Each buffer adds to the base Rate, not to ReallyRate, so when two buffers share
				// a type the later one wins rather than both adding up. A buffer whose type casts
				// to 10 or more is skipped.
				if((int)BufferArray[0].buffer<10)
						{
								ReallyRate[(int)BufferArray[0].buffer]=Rate[(int)BufferArray[0].buffer]+BufferArray[0].rate;
								Debug.Log("Rate:"+Rate[(int)BufferArray[0].buffer]+" "+BufferArray[0].rate);
						}
				if((int)BufferArray[1].buffer<10)
						ReallyRate[(int)BufferArray[1].buffer]=Rate[(int)BufferArray[1].buffer]+BufferArray[1].rate;
				if((int)BufferArray[2].buffer<10)
						ReallyRate[(int)BufferArray[2].buffer]=Rate[(int)BufferArray[2].buffer]+BufferArray[2].rate;
				Debug.Log(ReallyRate[0]);
				for(int i=0;i<label.Length;i++)
						{
								// A rate of 0.153 shows as "15%".
								label[i].text=labelPrefix[i]+(ReallyRate[i]*100).ToString("0")+"%";
						}
		}
}
