using System;
using System.Reflection;
using AppLogicBaseCustomization;
using System.Windows.Forms;
using BxServiceCommon.Data;
using System.Globalization;

namespace BXMobileClientFrameworkWM6.Utilities
{
    public partial class Translator
    {
    }
}
