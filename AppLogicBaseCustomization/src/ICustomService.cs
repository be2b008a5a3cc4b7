using BxServiceCommon.Data;

namespace AppLogicBaseCustomization
{
    /// <summary>
    /// Service-side functions offered to customizations.
    /// </summary>
    public interface ICustomServiceFunctions
    {
        ///<summary>
        ///Executes a user query on the service
        ///</summary>
        ///<param name="uqparams">The user query's parameters</param>
        ///<returns>The user query's results</returns>
        UserQueryResults ExecuteUserQuery(UserQueryRequest uqparams);

        ///<summary>
        ///Gets the customization data from the server
        ///</summary>
        ///<returns>The Customization Data from the server.</returns>
        CustomizationData GetCustomizationDataFromServer();
    }

    /// <summary>
    /// Service-side printing offered to customizations.
    /// </summary>
    public interface ICustomServicePrinting
    {
        /// <summary>
        /// Prints the given data and returns the printing results.
        /// </summary>
        /// <param name="printData">The data to print</param>
        /// <returns>The printing results</returns>
        UserPrintingResults UserPrinting(UserPrintingRequest printData);
    }
}
