// Stand-in for System.DirectoryServices.AccountManagement, which Mono lacks. This machine is in
// no domain and no directory server can be reached, so a domain context fails as it does on a
// Windows machine outside a domain; a machine context finds local accounts in the example
// machine's account list (setting RALBETIA_ACCOUNTS).
using System.IO;
using System.Linq;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine = 0,
        Domain = 1,
        ApplicationDirectory = 2
    }

    public enum IdentityType
    {
        SamAccountName = 0,
        Name = 1,
        UserPrincipalName = 2,
        DistinguishedName = 3,
        Sid = 4,
        Guid = 5
    }

    public class PrincipalServerDownException : Exception
    {
        public PrincipalServerDownException(string message) : base(message) { }
    }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType)
        {
            if (contextType != ContextType.Machine)
                throw new PrincipalServerDownException("The server could not be contacted.");
        }

        public void Dispose()
        {
        }
    }

    public class UserPrincipal : IDisposable
    {
        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            string accounts = Environment.GetEnvironmentVariable("RALBETIA_ACCOUNTS");
            string name = identityValue.Split('\\').Last();
            bool found = accounts != null && File.Exists(accounts) && File.ReadAllLines(accounts)
                .Any(line => string.Equals(line.Split(' ')[0], name, StringComparison.OrdinalIgnoreCase));
            return found ? new UserPrincipal() : null;
        }

        public void Dispose()
        {
        }
    }
}
