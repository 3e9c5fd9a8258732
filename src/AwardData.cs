/// <summary>
/// Pairs a prop ID with the count given in one award.
/// </summary>
public class AwardData
{
	public int PropID;
	public int Count;

	public AwardData(int propID, int count)
	{
		PropID = propID;
		Count = count;
	}
}
