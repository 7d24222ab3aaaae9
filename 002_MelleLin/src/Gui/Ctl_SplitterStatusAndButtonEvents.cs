/*
 * Declares three splitter states, Min, Mid and Max, and delegate signatures for rich-button
 * clicks, double-clicks and image-button check-state changes.
 */
using System.Windows.Forms;



namespace MelleLin.Gui
{
    //定义分隔条的三种状态
    enum Ctl_SplitterStatus
    {
        Min,
        Mid,
        Max
    }


    public delegate void ClickRichButtonEventHandler(Ctl_ImageTextButton sender, MouseEventArgs e);
    public delegate void DoubleClickRichButtonEventHandler(Ctl_ImageTextButton sender, MouseEventArgs e);
    public delegate void CheckStateChangedEventHandler(Ctl_ImageButton sender, bool newCheckedState);
    
}
