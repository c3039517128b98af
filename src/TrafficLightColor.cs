/*
 * Four light states; OFF is zero, so an unset field reads as OFF.
 */
namespace CatChecker.Library
{
    public enum TrafficLightColor
    {
        OFF = 0,
        RED = 1,
        YELLOW = 2,
        GREEN = 3
    }
}
