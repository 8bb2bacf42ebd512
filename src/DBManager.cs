/*
 * Keeps one database-backed data holder alive across scenes. On start it loads four tables through
 * SimpleSQL into public lists: levels, stars needed to unlock, star thresholds per level and
 * in-app purchase costs. Awake keeps the first instance, starts the platform store setup once, and
 * destroys any later copy's GameObject. The shareManager property returns that instance, or finds
 * one in the scene if none is set yet.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;

public class DBManager : MonoBehaviour {
	public SimpleSQLManager dbManager;
	public List<Level> lsLevel;
	public List<StarRequireUnlock> lsRequire;
	public List<StarPerLevel> lsStarPerLevel;
	public List<IAPCost> lsIAP;
	/// <summary>
	/// Set by the first Awake, or lazily by shareManager.
	/// </summary>
	private static DBManager _instance;
	
	void Awake(){
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this);
			// The store is set up once a launch, in the first scene.
			if (Application.platform == RuntimePlatform.Android) {
				AndroidIAPManager.init ();
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				IOSIAPManager.init ();
			}
		} else {
			// A later copy, such as one in a reloaded scene, removes its whole GameObject so only
			// the first instance's lists stay in use.
			if(this != _instance)
			{
				Destroy(this.gameObject);
			}
		}
	}
	
	public static DBManager shareManager{
		get{
			if(_instance == null){
				_instance = GameObject.FindObjectOfType<DBManager>();
			}
			return _instance;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Falls back to a SimpleSQLManager on the same GameObject when none is assigned in the
		// Inspector.
		if (dbManager == null) {
			dbManager = gameObject.GetComponent<SimpleSQLManager>();
		}
		// Each load replaces its list with every row of its table, with no filter; all four finish
		// within Start.
		LoadDatabase ();
		LoadTableRequire ();
		LoadStarPerLevel ();
		LoadTableIAP ();
	}

	void LoadDatabase(){
		// Column aliases give the names the query maps onto the Level type's fields.
		string query = "SELECT LEVEL.rowid AS ID, LEVEL.level AS LevelID, LEVEL.material AS Material, LEVEL.move_per_level AS MovePerLevel, LEVEL.time AS Time FROM level_string LEVEL ";
		lsLevel = dbManager.Query<Level> (query);
	}

	void LoadTableRequire(){
		string query = "SELECT REQUIRE.rowid AS ID, REQUIRE.level AS LevelID, REQUIRE.number AS Star FROM star_required REQUIRE ";
		lsRequire = dbManager.Query<StarRequireUnlock> (query);
	}

	void LoadStarPerLevel(){
		string query = "SELECT STARLEVEL.rowid AS ID, STARLEVEL.level AS LevelID, STARLEVEL.star AS Star, STARLEVEL.point_higher_than AS Point FROM tinh_diem STARLEVEL ";
		lsStarPerLevel = dbManager.Query<StarPerLevel> (query);
	}

	void LoadTableIAP(){
		string query = "SELECT IAP.rowid AS ID, IAP.name AS Name, IAP.size AS Size, IAP.star_cost AS Cost FROM iap_cost IAP ";
		lsIAP = dbManager.Query<IAPCost> (query);
	}
}
