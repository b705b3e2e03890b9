/// <summary>
/// Outcome codes for gang operations; Success is 0 and the other codes follow in declaration order,
/// so SystemError is 14 and VipNotEnoughLevel is 26. Inserting a member shifts every later value.
/// </summary>
public enum GangOperationResult
{
	Success,
	NoLimit,
	PlayerNotExist,
	MemberCountExceeded,
	AlreadyHasGang,
	InvalidGangName,
	SoulNotEnough,
	WorshipRepeated,
	HighJob,
	SupportInCD,
	CharacterNotExist,
	AlreadySupport,
	PlayerLevelNotEnough,
	ApplyerCountExceeded,
	SystemError,
	InvalidParam,
	ActivityAreadyOpen,
	ActivityFinished,
	ActivityBusy,
	ActivityTimesExceeded,
	ActiveNotEnough,
	AlreadyApplyed,
	GangNotExist,
	ActivityChallengeCdNotEnough,
	WorshipTimesExceeded,
	ViceCaptainJoinTimeNotEnough,
	VipNotEnoughLevel
}
