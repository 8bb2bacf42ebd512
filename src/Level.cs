/// <summary>
/// A row of level_string, as DBManager.LoadDatabase aliases it.
/// </summary>
public class Level
{
	public int ID { get; set; }
	public int LevelID { get; set; }
	public string Material { get; set; }
	public int MovePerLevel { get; set; }
	public int Time { get; set; }
}
