using System.Management;

namespace JalreLix.Utils
{
    public class GetMacString
    {

        /// <summary>
        /// Returns the MAC address of the last IP-enabled adapter that WMI lists, or an empty
        /// string if there is none.
        /// </summary>
        public static string GetLocalMac()
        {
            string returnstr = "";
            using (ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration"))
            using (ManagementObjectCollection queryCollection = query.Get())
                foreach (ManagementObject mo in queryCollection)
                {
                    using (mo)
                        if (mo["IPEnabled"].ToString() == "True")
                            returnstr = mo["MacAddress"].ToString();
                }
            return returnstr;
        }
    }
}
