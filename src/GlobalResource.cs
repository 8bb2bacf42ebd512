/*
 * Declares shared enums for touch input, star results, play modes, purchase packs and tutorial
 * items.
 */
using UnityEngine;

public enum TouchState
{
	kStateTouchNone,
	kStateTouchNormal,
	kStateTouchUseItem1,
	kStateTouchUseItem2,
	kStateTouchUseItem3,
	kStateTouchUseItem4,
	kStateTouchUseItem5
}

public enum WinningState
{
	/// <summary>
	/// Starting at zero makes each star member's value its star count.
	/// </summary>
	kStateNone,
	kStateOneStar,
	kStateTwoStar,
	kStateThreeStar
}

public enum PlayMode
{
	/// <summary>
	/// Numbering starts at 1, so the default value 0 names no mode.
	/// </summary>
	kPlayClassicMode = 1,
	kPlayWaterMode,
	kPlayVegetableMode,
	kPlayWormMode,
	kPlayTimeWaterMode
}
	
public enum NUMITEMIAPPACK {
	kFirstPack=5,
	kSecondPack=10,
	kThirdPack=15
}

public enum TutItemType
{
	kTypeNone = 0,
	kTutTypeXeng,
	kTutTypeBom,
	kTutTypeBua,
	kTutTypeDoiMau,
	kTutTypeDuc
}
