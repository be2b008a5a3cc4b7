using MelneTor.Screens;

namespace TalviVel.Screens
{
    /// <summary>
    /// WarehouseSelectionScreen screen
    /// </summary>
    public partial class WarehouseSelectionScreen : LMSScreenBase, IWarehouseSelectionScreen
    {
    }
}
