/*
 * Defines the XML messages a tester and the mobile client exchange: the descriptor the client
 * announces, the requests to click, set or read a field, send text and locate a row, and the plain
 * or value-carrying response. Requests and responses travel as their base types. The XmlInclude
 * attributes let one serializer built for each base type write and read every derived command. An
 * ICommandProcessor turns one request into one response.
 */
using System.Xml.Serialization;

namespace BXMobileTester
{
    public enum ClickType
    {
        Normal,
        List
    }

    public enum CompareType
    {
        Equals,
        NotEquals,
        LessThan,
        LessThanOrEqualsTo,
        GreaterThan,
        GreaterThanOrEqualsTo
    }

    /// <summary>
    /// What the transponder tells a tester about this client.
    /// </summary>
    public class MobileClientDescriptor
    {
        public string PlatformType { get; set; }
        public string ApplicationId { get; set; }
        public string DeviceId { get; set; }
        public string Server { get; set; }
        public string Database { get; set; }
    }

    /// <summary>
    /// A tester command. AutoMessageBox "1" answers message boxes with OK/Yes, "2" with
    /// Cancel/No; IgnoreError reports success even when the command failed.
    /// </summary>
    [XmlInclude(typeof(ClickCommandRequest)), XmlInclude(typeof(SetFieldCommandRequest)), XmlInclude(typeof(GetFieldCommandRequest)),
     XmlInclude(typeof(SendTextCommandRequest)), XmlInclude(typeof(LocateRowCommandRequest))]
    public class BaseCommandRequest
    {
        public string AutoMessageBox { get; set; }
        public bool? IgnoreError { get; set; }
    }

    public class ClickCommandRequest : BaseCommandRequest
    {
        public string ItemID { get; set; }
        public ClickType ClickType { get; set; }
    }

    public class SetFieldCommandRequest : BaseCommandRequest
    {
        public string ItemID { get; set; }
        public object Value { get; set; }
    }

    public class GetFieldCommandRequest : BaseCommandRequest
    {
        public string ItemID { get; set; }
        public string Column { get; set; }
        /// <summary>
        /// Row and the other nullable members let a request leave a value unset rather than sending
        /// a default such as 0.
        /// </summary>
        public int? Row { get; set; }
    }

    public class SendTextCommandRequest : BaseCommandRequest
    {
        public string Text { get; set; }
    }

    public class LocateRowCommandRequest : BaseCommandRequest
    {
        public string ItemID { get; set; }
        public string Column { get; set; }
        public int? Row { get; set; }
        public object Value { get; set; }
        public CompareType CompareType { get; set; }
        public bool? IsAscending { get; set; }
        public int? Count { get; set; }
    }

    /// <summary>
    /// Without this include, a serializer built for BaseCommandResponse could not write a
    /// ValueCommandResponse that a processor returns.
    /// </summary>
    [XmlInclude(typeof(ValueCommandResponse))]
    public class BaseCommandResponse
    {
        public bool Ok { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class ValueCommandResponse : BaseCommandResponse
    {
        public object Value { get; set; }
    }

    /// <summary>
    /// Carries out a tester command on the client and answers it.
    /// </summary>
    public interface ICommandProcessor
    {
        /// <summary>
        /// Receives the request as its base type; the runtime class of the object tells which
        /// command it is.
        /// </summary>
        BaseCommandResponse CommandProcessor(BaseCommandRequest request);
    }
}
