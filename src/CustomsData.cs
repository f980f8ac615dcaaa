/// <summary>
/// Plain serializable record of probability, price, time and HP values.
/// </summary>
[System.Serializable]
public class CustomsData : System.Object {
	public int probability;
	public int Price;
	public float time;
	public int HP;
	}
