/// <summary>
/// Hint icon choices. LMB, RMB, MMB and Task match GameGUI's four icon textures.
/// </summary>
public enum HintIcon
{
	None,
	LMB,
	RMB,
	MMB,
	Task
}
