using System.Windows.Forms;

namespace MelleLin.Gui
{
    /// <summary>
    /// 网页控件
    /// </summary>
    public class Ctl_Web : WebBrowser
    {
    }
}
