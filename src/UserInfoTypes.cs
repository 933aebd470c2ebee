/// <summary>
/// What a reward (GetInfo) grants.
/// </summary>
public enum GetPropType
{
	kNone,
	kFragment,
	kAlbum,
	kKey,
	kDiamond,
	kPower,
	kCover,
	kMagnet,
	kRevive,
	kInvincible,
	kHero,
	kTellFare,
	kTraffic,
}

/// <summary>
/// Battle props; the value is the prop id kept by UserInfoMgr (PropInfo.nPropID), 1 to 4.
/// </summary>
public enum PropType
{
	kCover = 1,
	kMagnet = 2,
	kRevive = 3,
	kInvincible = 4,
}

/// <summary>
/// State of an achievement reward, also used for the gift packages.
/// </summary>
public enum AchievementGetType
{
	kCanGet,
	kNoGet,
	kAlreadyGet,
}

/// <summary>
/// State of one day of the login reward.
/// </summary>
public enum LoginRewardGetType
{
	kCanNotGet,
	kCanGet,
	kGot,
}
