/*
 * A value that exposes a float probability through its probability property.
 */
namespace DraneTro.Switchers.Probability
{
    public interface IHasProbability
    {
        float probability { get; }
    }
}
