/*
 * Holds shared error state in static fields and adds timestamped lines to two log files named by
 * date. WriteErrorDebug and WriteOtherDebug each open their writer in append mode on first use,
 * naming the file after the date of that first call. After that they reuse the same writer, so
 * later lines go to the same file. Each line is flushed at once, so it reaches disk while the
 * writer stays open.
 */
using System;
using System.IO;

namespace LorsaNo.Base
{
    /// <summary>
    /// 错误信息处理类
    /// </summary>
    public class Errors
    {
        /// <summary>
        /// 错误信息个数
        /// </summary>
        public static int iErrors = 0;

        /// <summary>
        /// 电机通讯错误
        /// </summary>
        public static bool bCommError = false;

        /// <summary>
        /// Reader通讯错误
        /// </summary>
        public static bool bReaderError = false;

        /// <summary>
        /// Controller的急停信号
        /// </summary>
        public static bool bEStop_Controller = false;

        /// <summary>
        /// 外部安全回路输出信号
        /// </summary>
        public static bool bEStop_Out = false;

        /// <summary>
        /// Plc的急停信号
        /// </summary>
        public static bool bEStop_Plc = false;

        public static bool bTipSwitch = true;

        /// <summary>
        /// 记录机台故障信息的文本
        /// </summary>
        public static StreamWriter ErrorWrite;

        /// <summary>
        /// 记录工艺参数变化的文本
        /// </summary>
        public static StreamWriter OtherWrite;

        /// <summary>
        /// 记录机台生产状态的文本
        /// </summary>
        public static StreamWriter StatusWrite;

        public static void WriteErrorDebug(string strError)
        {
            // The finally block is empty, so open and write errors reach the caller.
            try
            {
                // The true argument opens in append mode, so a second run on the same date adds to
                // the existing file.
                if (ErrorWrite == null)
                    ErrorWrite = new StreamWriter(DebugDfn.StrDebugSavePath + "Error_(" + DateTime.Now.ToString("yyyy-MM-dd") + ").txt", true);

                // Line form: yyyy-MM-dd HH:mm:ss, two spaces, then the message.
                ErrorWrite.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + strError);
                ErrorWrite.Flush();
            }
            finally
            { }
        }

        public static void WriteOtherDebug(string strMsg)
        {
            try
            {
                // Same lazy, append-mode opening as ErrorWrite, with the name starting Other_.
                if (OtherWrite == null)
                    OtherWrite = new StreamWriter(DebugDfn.StrDebugSavePath + "Other_(" + DateTime.Now.ToString("yyyy-MM-dd") + ").txt", true);

                OtherWrite.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + strMsg);
                OtherWrite.Flush();
            }
            finally
            { }
        }
    }

}
