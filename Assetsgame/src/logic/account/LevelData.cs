namespace Assets.game.logic.account {
    /// <summary>
    /// A completed level's best record, stored as "stars,seconds".
    /// </summary>
    public class LevelData {
        public int stars;
        public int seconds;

        public static LevelData Parse (string text) {
            var parts = text.Split(',');
            return new LevelData { stars = int.Parse(parts[0]), seconds = int.Parse(parts[1]) };
        }

        public string Stringify () {
            return stars + "," + seconds;
        }
    }
}
