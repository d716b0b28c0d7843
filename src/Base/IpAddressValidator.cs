/*
 * Checks that a string is a dotted IPv4 address of four numbers, each 0 to 255, by regex.
 */
using System.Text.RegularExpressions;

namespace LorsaNo.Base
{
    public class IpAddressValidator
    {
        public static bool IsIpAddressValid(string ipAddress)
        {
            string pattern = @"^((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$";
            return Regex.IsMatch(ipAddress, pattern);
        }
    }
}
