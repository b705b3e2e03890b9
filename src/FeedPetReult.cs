/// <summary>
/// Feed outcome codes where Success is 0, so a default value reads as Success.
/// </summary>
public enum FeedPetReult
{
	Success,
	NotOpen,
	FreeItemNotEnough,
	PayItemOnceNotEnough,
	PayItemTenNotEnough,
	FreeMax,
	PayMax,
	TodayMax,
	PetLevelMax,
	PetOverMax
}
