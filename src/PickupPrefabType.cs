/// <summary>
/// Indices into AreaGameController.pickupPrefabs that the code picks by name; the honor pickup is
/// the one an area's medGrassNum bonus scatters.
/// </summary>
public enum PickupPrefabType
{
    honor = 20,
}
