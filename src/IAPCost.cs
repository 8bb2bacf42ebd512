/// <summary>
/// A row of iap_cost: a shop pack's size and star cost, as DBManager.LoadTableIAP aliases it.
/// </summary>
public class IAPCost
{
	public int ID { get; set; }
	public string Name { get; set; }
	public int Size { get; set; }
	public int Cost { get; set; }
}
