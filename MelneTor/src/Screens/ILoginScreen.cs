/*
 * Contract for the login screen. It shows or clears the employee, printer and business place, sets
 * the message timeout in seconds, and focuses the employee ID.
 */
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface ILoginScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void FillEmployee(Employee employee);
        void FillPrinter(Printer printer);
        void FillBusinessPlace(BusinessPlace businessPlace);
        void SetMessageTimeout(int seconds);
        void ClearEmployee();
        void ClearPrinter();
        void ClearBusinessPlace();
        void FocusOnEmployeeID();
    }
}
