/// <summary>
/// An enum of two reward kinds, with Coins as 0 and Other as 1.
/// </summary>
public enum RewardTypes
{
	Coins,
	Other
}
