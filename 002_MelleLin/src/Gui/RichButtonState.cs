/*
 * Enumerates a rich button's visual states: normal, hover and pushed.
 */
namespace MelleLin.Gui
{
    public enum RichButtonState
    {
        Normal=0,
        Hover=1,
        Pushed=2
    }
}
