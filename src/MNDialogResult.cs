/// <summary>
/// Dialog outcomes; YES is pinned to zero, the rest count up from it.
/// </summary>
public enum MNDialogResult
{
	YES = 0,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
