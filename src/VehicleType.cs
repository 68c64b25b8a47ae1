/// <summary>
/// Unlockable cars; UpdatePurchase matches a product id's ending to these names, ignoring case.
/// </summary>
public enum VehicleType {
	MiniFJ,
	Worminator,
	ChampDragster,
	RockCreeper,
	DirtRacer,
	Locomotrux,
	MadBeast
}
