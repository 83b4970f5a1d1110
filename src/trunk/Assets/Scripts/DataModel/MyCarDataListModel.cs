	
/// <summary>
/// Pairs one shop car entry with the matching owned car; either side may be null.
/// </summary>
public class MyCarDataListModel
{
	public CarModel userCarModel;
	
	public ShopCarItemListModel shopCarModel;
}
