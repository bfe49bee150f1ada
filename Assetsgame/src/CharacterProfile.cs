/// <summary>
/// The active character, knife and box the level shows.
/// </summary>
public class CharacterProfile {
    public readonly string character;
    public readonly string knife;
    public readonly string box;

    public CharacterProfile(string character, string knife, string box) {
        this.character = character;
        this.knife = knife;
        this.box = box;
    }
}
