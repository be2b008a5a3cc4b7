using MelneTor.Screens;

namespace TalviVel.Screens
{
    public partial class CreditNoteQuantitiesSerialScreen : QuantitiesSerialBaseScreen, ICreditNoteQuantitiesSerialScreen
    {
    }
}
