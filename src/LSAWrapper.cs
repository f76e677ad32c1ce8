using System;
using System.Collections.Generic;

namespace RalbeTia.Models
{
    /// <summary>
    /// Provides methods to retrieve or manipulate Local Security Authority (LSA) rights of user accounts on local machine.
    /// </summary>
    public class LSAWrapper
    {
        /// <summary>
        /// Retrieves the array of rights held by the specified user account.
        /// </summary>
        /// <param name="accountName">Name of the user account to retrieve the rights for.</param>
        /// <returns>An array of rights names.</returns>
        /// <remarks><para>For an explanation of each right, refer to the following MSDN article: 
        /// http://msdn2.microsoft.com/en-us/library/ms721783.aspx
        /// </para>
        /// <para>For a list of available constants, see <see cref="LocalSecurityAuthorityRights"/>.
        /// </para></remarks>
        public static IList<string> GetRights(string accountName)
        {
            // A new controller is created for every call.
            try
            {
                return new LocalSecurityAuthorityController().GetRights(accountName);
            }
		    catch (Exception ex)
		    {
			    LogWriter.WriteTxtLogEntry("Error Getting User Rights - GetRights", true, ex);
			    LogWriter.WriteEventLogEntry("Error Getting User Rights - GetRights", true, false, ex);
				LogWriter.WriteListLogEntry("Error Getting User Rights - GetRights", true, ex);
			    
				return null;
		    }
        }

        /// <summary>
        /// Grants the specified right to the specified account.
        /// </summary>
        /// <param name="accountName">Name of the user account to which to grant the right.</param>
        /// <param name="privilegeName">Name of the privilege to assign.</param>
        /// <remarks><para>For an explanation of each right, refer to the following MSDN article: 
        /// http://msdn2.microsoft.com/en-us/library/ms721783.aspx
        /// </para>
        /// <para>For a list of available constants, see <see cref="LocalSecurityAuthorityRights"/>.
        /// </para></remarks>
        public static void SetRight(string accountName, string privilegeName)
        {
		    try
		    {
			    // On success the grant is logged to the on-screen list, the event log and the text
			    // file.
			    new LocalSecurityAuthorityController().SetRight(accountName, privilegeName);

				LogWriter.WriteListLogEntry("Logon As Service Rights Granted To User: " + accountName);
				LogWriter.WriteEventLogEntry("Logon As Service Rights Granted To User: " + accountName);
				LogWriter.WriteTxtLogEntry("Logon As Service Rights Granted To User: " + accountName);
		    }
		    catch (Exception ex)
		    {
				LogWriter.WriteTxtLogEntry("Error Setting User Rights - SetRight", true, ex);
				LogWriter.WriteEventLogEntry("Error Setting User Rights - SetRight", true, false, ex);
				LogWriter.WriteListLogEntry("Error Setting User Rights - SetRight", true, ex);
		    }
        }
    }
}
