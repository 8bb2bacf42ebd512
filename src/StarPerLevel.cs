/// <summary>
/// A row of tinh_diem: the score a level's star needs, as DBManager.LoadStarPerLevel aliases it.
/// </summary>
public class StarPerLevel
{
	public int ID { get; set; }
	public int LevelID { get; set; }
	public int Star { get; set; }
	public int Point { get; set; }
}
