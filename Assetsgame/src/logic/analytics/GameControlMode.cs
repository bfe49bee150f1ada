namespace Assets.game.logic.analytics
{
    /// <summary>
    /// Kept in PlayerPrefs as its int value, so the numbers must stay fixed.
    /// </summary>
    public enum GameControlMode
    {
        Finger = 0,
        Joystick = 1,
    }
}
