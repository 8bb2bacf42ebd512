/// <summary>
/// Lists block kinds: negative obstacles, gift at zero, colors 1 to 7, then locked and frozen
/// variants in the same color order, offset by 10 and 110, e.g. kBlockTypeRedLock is 14,
/// kBlockTypeColorRed plus 10.
/// </summary>
public enum BlockTypes
{
	kBlockTypeFrozen = -4,
	kBlockTypeWorm = -3,
	kBlockTypeBlackStone = -2,
	kBlockTypeGrayStone = -1,
	kBlockTypeGift,
	kBlockTypeColorOrange,
	kBlockTypeColorGreen,
	kBlockTypeColorPink,
	kBlockTypeColorRed,
	kBlockTypeColorYellow,
	kBlockTypeColorPurple,
	kBlockTypeColorBlue,
	kBlockTypeOrangeLock = 11,
	kBlockTypeGreenLock,
	kBlockTypePinkLock,
	kBlockTypeRedLock,
	kBlockTypeYellowLock,
	kBlockTypePurpleLock,
	kBlockTypeBlueLock,
	kBlockTypeOrangeFrozen = 111,
	kBlockTypeGreenFrozen,
	kBlockTypePinkFrozen,
	kBlockTypeRedFrozen,
	kBlockTypeYellowFrozen,
	kBlockTypePurpleFrozen,
	kBlockTypeBlueFrozen,
	kBlockTypeNone = 1000
}
