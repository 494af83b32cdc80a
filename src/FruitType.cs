/// <summary>
/// The three fruit kinds that FSocket.swapType and a tutorial step's fruitType are set to.
/// </summary>
public enum FruitType
{
	Apple,
	Pear,
	Plum
}
