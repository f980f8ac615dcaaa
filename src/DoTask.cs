/// <summary>完成每日任务计数的对象（BaseEnemy、Win、WinNum）。</summary>
public interface DoTask
{
	/// <summary>
	/// Called with a count n; the interface fixes no meaning or range for it.
	/// </summary>
	void doTask(int n);
}
