using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace RalbeTia.Models
{
    /// <summary>
    /// Lists and grants the Local Security Authority (LSA) rights of an account on the local
    /// machine through the advapi32 policy functions. A failed call throws a Win32Exception
    /// holding the Windows error.
    /// </summary>
    public class LocalSecurityAuthorityController
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_UNICODE_STRING
        {
            // Length and MaximumLength count bytes, not characters.
            public ushort Length;
            public ushort MaximumLength;
            public IntPtr Buffer;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_OBJECT_ATTRIBUTES
        {
            public int Length;
            public IntPtr RootDirectory;
            public IntPtr ObjectName;
            public int Attributes;
            public IntPtr SecurityDescriptor;
            public IntPtr SecurityQualityOfService;
        }

        [DllImport("advapi32.dll")]
        private static extern uint LsaOpenPolicy(IntPtr systemName, ref LSA_OBJECT_ATTRIBUTES objectAttributes, uint desiredAccess, out IntPtr policyHandle);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool LookupAccountName(string systemName, string accountName, byte[] sid, ref uint sidSize, StringBuilder domainName, ref uint domainSize, out int sidUse);

        [DllImport("advapi32.dll")]
        private static extern uint LsaEnumerateAccountRights(IntPtr policyHandle, byte[] accountSid, out IntPtr userRights, out uint countOfRights);

        [DllImport("advapi32.dll")]
        private static extern uint LsaAddAccountRights(IntPtr policyHandle, byte[] accountSid, ref LSA_UNICODE_STRING userRights, uint countOfRights);

        [DllImport("advapi32.dll")]
        private static extern uint LsaFreeMemory(IntPtr buffer);

        [DllImport("advapi32.dll")]
        private static extern uint LsaClose(IntPtr policyHandle);

        [DllImport("advapi32.dll")]
        private static extern int LsaNtStatusToWinError(uint status);

        /// <summary>
        /// POLICY_LOOKUP_NAMES | POLICY_CREATE_ACCOUNT: enough to read the rights and to grant one to
        /// an account that holds none yet.
        /// </summary>
        private const uint POLICY_ACCESS = 0x00000800 | 0x00000010;

        /// <summary>
        /// Windows keeps no LSA account for an account that holds no rights, so enumerating its
        /// rights fails with this status.
        /// </summary>
        private const uint STATUS_OBJECT_NAME_NOT_FOUND = 0xC0000034;

        /// <summary>
        /// Returns the names of the rights the account holds; an account that holds none gives an
        /// empty list, which the callers test with Contains.
        /// </summary>
        public IList<string> GetRights(string accountName)
        {
            byte[] sid = GetSid(accountName);
            IntPtr policy = OpenPolicy();
            try
            {
                IntPtr rightsPtr;
                uint count;
                uint status = LsaEnumerateAccountRights(policy, sid, out rightsPtr, out count);
                List<string> rights = new List<string>();
                if (status == STATUS_OBJECT_NAME_NOT_FOUND)
                    return rights;
                CheckStatus(status);

                // The rights come back as one block of LSA_UNICODE_STRINGs, freed as a whole.
                int size = Marshal.SizeOf(typeof(LSA_UNICODE_STRING));
                for (int i = 0; i < count; i++)
                {
                    LSA_UNICODE_STRING right = (LSA_UNICODE_STRING)Marshal.PtrToStructure(rightsPtr + i * size, typeof(LSA_UNICODE_STRING));
                    rights.Add(Marshal.PtrToStringUni(right.Buffer, right.Length / 2));
                }
                LsaFreeMemory(rightsPtr);
                return rights;
            }
            finally
            {
                LsaClose(policy);
            }
        }

        /// <summary>
        /// Grants the right named by privilegeName (for example SeServiceLogonRight) to the account.
        /// </summary>
        public void SetRight(string accountName, string privilegeName)
        {
            byte[] sid = GetSid(accountName);
            IntPtr policy = OpenPolicy();
            LSA_UNICODE_STRING right = new LSA_UNICODE_STRING();
            right.Buffer = Marshal.StringToHGlobalUni(privilegeName);
            right.Length = (ushort)(privilegeName.Length * 2);
            right.MaximumLength = (ushort)(right.Length + 2);
            try
            {
                CheckStatus(LsaAddAccountRights(policy, sid, ref right, 1));
            }
            finally
            {
                Marshal.FreeHGlobal(right.Buffer);
                LsaClose(policy);
            }
        }

        /// <summary>
        /// Opens the local machine's policy (a null system name).
        /// </summary>
        private static IntPtr OpenPolicy()
        {
            LSA_OBJECT_ATTRIBUTES attributes = new LSA_OBJECT_ATTRIBUTES();
            IntPtr policy;
            CheckStatus(LsaOpenPolicy(IntPtr.Zero, ref attributes, POLICY_ACCESS, out policy));
            return policy;
        }

        /// <summary>
        /// Resolves "MACHINE\name", ".\name" or "name" to its binary SID. 68 bytes is the largest
        /// SID Windows has (SECURITY_MAX_SID_SIZE).
        /// </summary>
        private static byte[] GetSid(string accountName)
        {
            byte[] sid = new byte[68];
            uint sidSize = (uint)sid.Length;
            StringBuilder domainName = new StringBuilder(256);
            uint domainSize = (uint)domainName.Capacity;
            int sidUse;
            if (!LookupAccountName(null, accountName, sid, ref sidSize, domainName, ref domainSize, out sidUse))
                throw new Win32Exception(Marshal.GetLastWin32Error());
            return sid;
        }

        private static void CheckStatus(uint status)
        {
            if (status != 0)
                throw new Win32Exception(LsaNtStatusToWinError(status));
        }
    }
}
