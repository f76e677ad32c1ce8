using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace RalbeTia.Models
{
    static internal class NativeMethods
    {
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool OpenProcessToken(IntPtr processHandle, UInt32 desiredAccess, out IntPtr tokenHandle);

        /// <summary>
        /// TOKEN_QUERY is the only access asked for, because reading the token's user needs nothing
        /// more.
        /// </summary>
        public static UInt32 TOKEN_QUERY = (0x00000008);
    }

	static internal class ProcessUtils
    {

        public static string GetProcessUser(Process Proc)
        {

            string strUser = null;
            Application.DoEvents();
            IntPtr intPointer = IntPtr.Zero;

			// The result is not checked. A failed open leaves the pointer at zero, which
			// WindowsIdentity rejects by throwing.
			NativeMethods.OpenProcessToken(Proc.Handle, NativeMethods.TOKEN_QUERY, out intPointer);

			WindowsIdentity winIdentity = new WindowsIdentity(intPointer);

			strUser = winIdentity.Name;

			Application.DoEvents();

			return strUser;

		}

		/// <summary>
		/// Returns the SID in string form, for example S-1-5-21-..., which strDesktopPath compares
		/// between this process and its parent. A null process or a SID that cannot be read (Mono
		/// does not implement WindowsIdentity.User) gives "".
		/// </summary>
		public static string GetProcessOwnerSID(Process Proc)
        {

			SecurityIdentifier sidUser = null;

			Application.DoEvents();
            IntPtr intPointer = IntPtr.Zero;

			try
			{
			NativeMethods.OpenProcessToken(Proc.Handle, NativeMethods.TOKEN_QUERY, out intPointer);


			WindowsIdentity winIdentity = new WindowsIdentity(intPointer);

			sidUser = winIdentity.User;
            
            winIdentity = null;
            Proc = null;
            intPointer = IntPtr.Zero;

			Application.DoEvents();


			return sidUser.ToString();
			}
			catch (Exception ex)
			{
				LogWriter.WriteTxtLogEntry("Error Getting Process Owner SID - GetProcessOwnerSID", true, ex);
				LogWriter.WriteEventLogEntry("Error Getting Process Owner SID - GetProcessOwnerSID", true, false, ex);
				return "";
			}

		}

		public static Process GetCurrentProc
		{
			get
			{

				return Process.GetCurrentProcess();
			}
		}


		public static Process GetParentProc
		{
			get
			{

				Process prcCurrentProc = Process.GetCurrentProcess();


				int intParentPID = 0;
				try
				{
                intParentPID = Process.GetProcessById(prcCurrentProc.Id).Parent().Id;
				}
				catch (Exception ex)
				{
					LogWriter.WriteTxtLogEntry("Error Getting Parent Process - GetParentProc", true, ex);
					LogWriter.WriteEventLogEntry("Error Getting Parent Process - GetParentProc", true, false, ex);
				}


				// A parent id of 0, or a parent that cannot be found, is treated as no parent and
				// gives null.
				if (intParentPID != 0){

					Process prcParentProc = Process.GetProcessById(intParentPID);

					intParentPID = 0;

					prcCurrentProc = null;

					return prcParentProc;

				} else {
                    return null;
                }

			}

		}

    }

}
