/*
 * Chartboost choices for handling the status bar, numbered 0 to 2.
 */
namespace ChartboostSDK
{
    public enum CBStatusBarBehavior
    {
        Ignore = 0,
        RespectButtons = 1,
        Respect = 2
    }
}
