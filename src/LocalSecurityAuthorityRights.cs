namespace RalbeTia.Models
{
    /// <summary>
    /// A collection of constants pointing to the Local Security Authority (LSA) rights. 
    /// </summary>
    /// <rematks><para>These constants can be used with 
    /// <see cref="LocalSecurityAuthorityController"/> to list or manipulate LSA rights of a user account.</para>
    /// <para>For more information about available rights, see the following MSDN article: 
    /// http://msdn2.microsoft.com/en-us/library/ms721783.aspx
    /// </para>
    /// </rematks>
    public class LocalSecurityAuthorityRights
    {
        /// <summary>
        /// These are the account right names as Windows spells them. Pass one as privilegeName to
        /// LSAWrapper.SetRight.
        /// </summary>
        public const string LogonAsService = "SeServiceLogonRight";
        public const string LogonAsBatchJob = "SeBatchLogonRight";
        public const string InteractiveLogon = "SeInteractiveLogonRight";
        public const string NetworkLogon = "SeNetworkLogonRight";
        public const string GenerateSecurityAudits = "SeAuditPrivilege";
        /// <summary>
        /// Holds no state; the constants are read through the type.
        /// </summary>
        public LocalSecurityAuthorityRights()
        {
        }
    }
}
