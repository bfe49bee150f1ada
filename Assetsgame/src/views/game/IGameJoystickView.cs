/*
 * Joystick view that is shown or hidden through SetVisible.
 */
namespace Assets.game.views.game {
    public interface IGameJoystickView {
        void SetVisible(bool visible);
    }
}
