using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;

namespace RalbeTia.Models
{
    static internal class PortUtil
    {
        /// <summary>
        /// Despite the name, this checks any port. It returns true as soon as one local address
        /// accepts a connection, and false only after every address has failed.
        /// </summary>
        public static bool CheckActiveSolrPorts(int intPortNumber)
        {

            bool isOpen = false;

            List<string> LocalIPAdds = GetAllLocalIPAddresses();

            // Scan all the local ip addresses found.
            foreach (var host in LocalIPAdds)
            {
                TcpClient client = new TcpClient();

                try
                {
                    // Check if port is open using the ip address given
                    client.Connect(host, intPortNumber);
                    isOpen = true;
                    break;
                }
                catch (Exception)
                {
                    isOpen = false;
                }
                finally
                {
                    //When you're done, clean up everything
                    client.Close();
                }
            }

            return isOpen;
        }

        /// <summary>
        /// Returns a list of the ip values of this machine and of localhost.
        /// Returns an empty list if no ip addresses are found.
        /// </summary>
        /// <returns>List/<string/></returns>
        private static List<string> GetAllLocalIPAddresses()
        {
            try
            {

                string strServerName = GlobalVars.strMachineName;

                List<String> lstLocalIPAddresses = new List<string>();

                IPHostEntry hostEntry = Dns.GetHostEntry(strServerName);
                foreach (IPAddress ip in hostEntry.AddressList)
                {
                    lstLocalIPAddresses.Add(ip.ToString());
                }

                hostEntry = Dns.GetHostEntry("localhost");
                foreach (IPAddress ip in hostEntry.AddressList)
                {
                    lstLocalIPAddresses.Add(ip.ToString());
                }

                return lstLocalIPAddresses;

            }
		    catch (Exception ex)
		    {
			    LogWriter.WriteTxtLogEntry("Error Getting Local IP Addresses - GetAllLocalIPAddresses", true, ex);
			    LogWriter.WriteEventLogEntry("Error Getting Local IP Addresses - GetAllLocalIPAddresses", true, false, ex);

				return new List<string> {""};
		    }

        }
        
        
    }
}
