/// <summary>
/// Outcomes a native dialog can report when it closes.
/// </summary>
public enum MNDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
