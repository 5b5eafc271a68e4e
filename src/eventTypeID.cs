/// <summary>
/// When a fanfare cut scene is looked for, passed to Quests.seeIfCutScene: on entering the map
/// before the level-up transition, or on the map once the transition has finished.
/// </summary>
public class eventTypeID
{
	public const int QFanfareMenu = 0;
	public const int QFanfareMap = 1;
}
