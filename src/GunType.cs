/// <summary>
/// The guns the player switches between; GunSelectionScript starts on the Sniper.
/// </summary>
public enum GunType
{
	Sniper,
	AK47
}
