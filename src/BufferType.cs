/// <summary>
/// 一个增益栏：buffer 是增益的种类，rate 是加成的比例；新建的是空栏。
/// </summary>
public class BufferType
{
	public BuffAdditionType buffer = BuffAdditionType.NONE;
	public float rate;
}
