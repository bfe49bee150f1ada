namespace DraneTro.Quests
{
    /// <summary>
    /// The quest service the game's scenes resolve from the Locator. No game code reads a member
    /// of it yet: the quest chain itself (the quests.json config, progress, completion) is kept by
    /// the game's Assets.game.logic.quests.Quests.
    /// </summary>
    public class QuestSystem
    {
    }
}
