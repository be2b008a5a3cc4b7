using System.Windows.Forms;
using BXMobileClientFramework.Utilities;
using BXMobileClientFrameworkWM6.Utilities;

namespace BXMobileClientFrameworkWM6.Controls
{
	public partial class BXLabel : Label
	{
	}
}
