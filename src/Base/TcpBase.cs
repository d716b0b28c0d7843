using System;
using System.Linq;

namespace LorsaNo.Base
{
    /// <summary>
    /// Pings a host with the system ping.exe and turns its text output into a short status.
    /// </summary>
    class TcpBase
    {
        /// <summary>
        /// Ping测试，并且返回结果
        /// </summary>
        /// <param name="strIp"></param>
        /// <returns></returns>
        public static string CmdPing(string strIp)
        {
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = "ping.exe";                //调用系统ping程序
            // "-n 1" sends a single echo request. Quotes are stripped from the input and the whole
            // input is wrapped in quotes so it stays one argument. Null becomes an empty argument.
            p.StartInfo.Arguments = "-n 1 \"" + (strIp ?? "").Replace("\"", "") + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();   //启动ping

            // Blocks until ping exits. The output is matched against both English and Chinese ping
            // messages, and output that matches none of them is returned as-is. An unreachable
            // reply also counts as received (0% loss), so it is not taken as a connection.
            string strRst = p.StandardOutput.ReadToEnd();
            string strConnect;
            if (((strRst.Contains("(0% loss)")) || (strRst.Contains("(0% 丢失)"))) && !strRst.Contains("Destination host unreachable."))
                strConnect = "连接";
            else if ((strRst.Contains("Request timed out")) || (strRst.Contains("请求超时")))
                strConnect = "超时";
            else if ((strRst.Contains("Unknown host")) || (strRst.Contains("无法解析主机")))
                strConnect = "无法解析主机";
            else if (strRst.Contains("请求找不到主机"))
                strConnect = "请求找不到主机";
            else if (strRst.Contains("Destination host unreachable."))
                strConnect = "无法到达目的主机";
            else
                strConnect = strRst;

            p.Close();
            return strConnect;
        }
    }
}
