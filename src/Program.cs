using LorsaNo.Base;
using System;
using System.IO;
using System.Windows.Forms;

namespace LorsaNo
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // SaveDebugFile archives into the DebugFiles folder below StrDebugSavePath.
            Directory.CreateDirectory(DebugDfn.StrDebugSavePath + "\\DebugFiles");
            DebugDfn.StartDebugObj();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());

            DebugDfn.SaveDebugFile();
        }
    }
}
