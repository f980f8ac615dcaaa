/// <summary>
/// Four load states, numbered 0 to 3 in declaration order.
/// </summary>
public enum LoadState
{
	LOADING,
	ERROR,
	END,
	NONET
}
