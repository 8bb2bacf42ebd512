/// <summary>
/// A row of star_required: the stars a gate level needs, as DBManager.LoadTableRequire aliases it.
/// </summary>
public class StarRequireUnlock
{
	public int ID { get; set; }
	public int LevelID { get; set; }
	public int Star { get; set; }
}
