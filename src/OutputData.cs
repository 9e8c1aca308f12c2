/// <summary>
/// One animal's gold per hour and gold cap, as OutputInfo keeps them.
/// </summary>
public class OutputData {
	public int AnimalID;
	public int Output;
	public int MaxOutput;
}
