/*
 * Describes a user of the mobile terminal: employee and user ids, name, branch, active state,
 * permission and logging flags, survey state, and the Password and PINCode strings.
 */
namespace BXMobileLMSData
{
    public class Employee
    {
        public bool AutForPickingDelivery { get; set; }
        public int BranchId { get; set; }
        public bool CanUseLMSTerminal { get; set; }
        public bool DiagnosticLoggingEnable { get; set; }
        public int EmployeeID { get; set; }
        public string FirstName { get; set; }
        public bool IsActive { get; set; }
        public string LastName { get; set; }
        public string Password { get; set; }
        public bool SurveyCompleted { get; set; }
        public int UserID { get; set; }
        public string PINCode { get; set; }
    }
}
