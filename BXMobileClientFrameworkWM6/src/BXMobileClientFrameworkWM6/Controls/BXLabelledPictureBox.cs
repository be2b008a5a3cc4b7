using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using BXMobileClientFramework.Utilities;
using BXMobileClientFrameworkWM6.Utilities;

namespace BXMobileClientFrameworkWM6.Controls
{
	/// <summary>
	/// A picture with a caption beneath it; while Selected, a black border panel frames the
	/// picture.
	/// </summary>
	public partial class BXLabelledPictureBox : UserControl
	{
	}
}
