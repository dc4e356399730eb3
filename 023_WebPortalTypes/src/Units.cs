/*
 * Height and weight unit options, each a CodeValue pair.
 */
namespace WebPortal.Types
{
    public class HeightUnits : CodeValue
    {
    }

    public class WeightUnits : CodeValue
    {
    }
}
