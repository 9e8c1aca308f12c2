/// <summary>
/// One level of the block upgrade table (Data/BlockData); upgradeCost buys the next level.
/// </summary>
public class BlockData {
	public int level;
	public int power;
	public LargeInt upgradeCost = 0;
}
