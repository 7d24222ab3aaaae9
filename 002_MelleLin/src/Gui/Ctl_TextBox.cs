/*
 * Plain TextBox subclass that adds no members of its own.
 */
using System.Windows.Forms;

namespace MelleLin.Gui
{
    public class Ctl_TextBox : TextBox
    {
    }
}
