/// <summary>
/// Lists block states; loading and normal destruction are negative, and explicit 10 and 21 leave
/// gaps.
/// </summary>
public enum BlockState
{
	kStateLoading = -2,
	kStateDestroyNormal = -1,
	kStateNormal,
	kStateDestroyByItem1,
	kStateDestroyByItem2,
	kStateEffectByItem3,
	kStateDestroyByItem4,
	kStateDestroyByItem5,
	kStateIdle = 10,
	kStateGiftAngry = 21,
	kStateGiftNormal,
	kStateGiftDestroy,
	kStateFrozenColorDestroy,
	kStateLighting
}
