/*
 * Price kinds; None is the zero default, so an unset price reads as None.
 */
namespace Assets.game.model.shared.price {
    public enum PriceType {
        None,
        Real,
        Ads,
        Gold,
        Ticket
    }
}
