/// <summary>
/// Holds compile-time values shared across the game: how many blocks trigger lightning and each
/// combo grade (5, 8, 12), the highest row index in water mode and in the other modes, the resource
/// path of the lightning point prefab, and the text, links and picture used for sharing. It also
/// holds the wording of a rating prompt and its repeat cycle of 3.
/// </summary>
public class Constants{
	public const int kNumBlockForLighting = 15;
	public const string kStringLinkToPrefabLightingPoint = "Prefabs/FX/lightingpoint";
	public const int kMaxRowIndexWaterMode = 4;
	public const int kMaxRowIndexOtherMode = 8;
	public const int kBlockToReachComboCool = 5;
	public const int kBlockToReachComboGreat = 8;
	public const int kBlockToReachComboEx = 12;
	/// <summary>
	/// Require item for social.
	/// </summary>
	public const string androidLink = "https://play.google.com/store/apps/details?id=giaicuu.hoa.qua";
	public const string iOSLink = "https://play.google.com/store/apps/details?id=giaicuu.hoa.qua";
	public const string linkName = "Fruit Rescue";
	public const string linkCaption = "Play Now!";
	public const string linkDescription = "Rescue Fruit now! Click here!";
	public const string linkPicture = "http://i.imgur.com/7LrKJsY.jpg";
	public const string voteTitle = "Vote 5 star";
	public const string voteMesssge = "Please vote us 5 star if you like this app. Thank you very much.";
	public const string voteYes = "Vote";
	public const string voteNo = "No";
	public const string voteLater = "Later";
	public const int voteDialogCycle = 3;
}
