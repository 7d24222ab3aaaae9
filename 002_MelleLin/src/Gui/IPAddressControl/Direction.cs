/*
 * Lists two directions for the IP address control: Forward and Reverse.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace MelleLin.Gui.IPAddressControl
{
	enum Direction
	{
		Forward,
		Reverse
	}
}
