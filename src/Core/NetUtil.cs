/*
 * Returns the last IPv4 address resolved for this machine's host name, or an empty string when
 * there is none.
 */
using System.Net;


namespace Core
{
	public class NetUtil
	{
		public static string GetAddressIP()
		{ 
			string AddressIP = string.Empty;
			foreach (IPAddress _IPAddress in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
			{
				if (_IPAddress.AddressFamily.ToString() == "InterNetwork")
				{
					AddressIP = _IPAddress.ToString();
				}
			}
			return AddressIP;
		}

	}
}
