/*
 * Keeps the program's debug log. StartDebugObj sends Trace output into a text file and records a
 * start time. AddLog and AddLogText pass messages to MyBase.TraceWriteLine, and AddLogText also
 * adds a timestamped, colour-coded line to the shared RichTextBox textBox_Msg on its UI thread.
 * SaveDebugFile logs a closing message and copies the live log to a file named after the start and
 * end times. StartDebugObj should run first, or that name holds an empty start time.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System;
using System.IO;

namespace LorsaNo.Base
{
    public class DebugDfn
    {
        /// <summary>
        /// Live debug log: StartDebugObj sends Trace output here and SaveDebugFile copies it out.
        /// </summary>
        public static string StrDebugFile = Application.StartupPath + "\\File\\Debug.txt";
        /// <summary>
        /// 程序调试文件路径
        /// </summary>
        public static string StrDebugSavePath = Application.StartupPath + "\\File\\DebugFiles";

        /// <summary>
        /// 临时用的程序调试文件路径
        /// </summary>
        public static string StrDebugFileTemp = Application.StartupPath + "\\File\\DebugTemp.txt";

        /// <summary>
        /// Set by StartDebugObj in yyyy-MM-dd HH-mm-ss form, with dashes in the time so the value
        /// can go into a file name.
        /// </summary>
        public static string _strStartTime = "";

        /// <summary>
        /// Set by SaveDebugFile, with dots between the date parts instead of the dashes the start
        /// time uses.
        /// </summary>
        public static string _strEndTime = "";

        /// <summary>
        /// Output box shared by AddLogText and SetErrorColor. While it is null, AddLogText shows
        /// nothing and SetErrorColor does nothing.
        /// </summary>
        public static RichTextBox textBox_Msg;

        public static void StartDebugObj()
        {
            // This StreamWriter constructor creates the file or replaces any earlier content, so
            // each call starts an empty live log.
            TextWriter w = new StreamWriter(StrDebugFile);

            // Create a new text writer using the output stream, and add it to
            // the trace listeners.
            TextWriterTraceListener ltw = new TextWriterTraceListener(w);
            Trace.Listeners.Add(ltw);

            _strStartTime = DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss");
        }

        public static void SaveDebugFile()
        {
            AddLog("软件关闭！");

            //取程序调试结束时间
            _strEndTime = DateTime.Now.ToString("yyyy.MM.dd HH-mm-ss");

            // The copy is named Debug(start  To  end).txt, with two spaces around To, inside a
            // DebugFiles folder under StrDebugSavePath.
            string strFile = DebugDfn.StrDebugSavePath + "\\DebugFiles\\Debug(" + _strStartTime + "  To  " + _strEndTime + ").txt";

            // An existing copy of the same name is overwritten, and nothing is copied when the
            // live log is missing.
            if (File.Exists(StrDebugFile))
                File.Copy(StrDebugFile, strFile, true);
        }


        public static void AddLog(string str)
        {
            MyBase.TraceWriteLine(str);
        }

        public static void AddLogText(string str, System.Drawing.Color m_Color = default(System.Drawing.Color))
        {
            MyBase.TraceWriteLine(str);

            try
            {
                // BeginInvoke queues the update on the box's UI thread and returns at once, so
                // worker threads are not blocked. The empty catch swallows failures such as a null
                // textBox_Msg.
                textBox_Msg.BeginInvoke((System.EventHandler)((d, e) =>
                    {
                        System.Drawing.Color m_color = System.Drawing.Color.Black;
                        // A colour not passed by the caller arrives as Color.Empty, and then
                        // keywords choose it: an upper-cased match on error, exception or failure
                        // words, or their Chinese equivalents, gives red; warning words give dark
                        // orange; anything else is black. For example, "Axis error" becomes ERROR
                        // after upper-casing and is shown in red.
                        if (m_Color == default(System.Drawing.Color))
                        {
                            if ((str.ToUpper().Contains("ERROR") || str.ToUpper().Contains("错误") || str.ToUpper().Contains("出错") || str.ToUpper().Contains("EXCEPTION")
                            || str.ToUpper().Contains("异常")) || str.ToUpper().Contains("失败"))
                            {
                                m_color = Color.Red;
                            }
                            else if (str.ToUpper().Contains("WARNING") || str.ToUpper().Contains("警告"))
                            {
                                m_color = Color.DarkOrange;
                            }
                            else
                            {
                                m_color = Color.Black;
                            }
                        }
                        else
                        {
                            m_color = m_Color;
                        }

                        string strDebugMsg = (DateTime.Now).ToString("HH:mm:ss.ff") + "--" + str + Environment.NewLine;

                        textBox_Msg.SelectionStart = textBox_Msg.TextLength;

                        // An empty message is added as it is, without the time prefix or a line
                        // break.
                        if (String.IsNullOrEmpty(str))
                            SetText(textBox_Msg, str, m_color, false, 16);
                        else
                            SetText(textBox_Msg, strDebugMsg, m_color, false, 16);

                        // Past 800 lines, the first half of the characters is removed, and the
                        // caret goes back to the end, to the newest line.
                        if (textBox_Msg.Lines.Length > 800)
                        {
                            // Example: at 801 lines holding 40,000 characters, the first 20,000
                            // characters are deleted, which can cut a line in the middle.
                            textBox_Msg.Select(0, textBox_Msg.TextLength / 2);
                            textBox_Msg.SelectedText = "";
                            textBox_Msg.SelectionStart = textBox_Msg.TextLength;
                        }

                        textBox_Msg.ScrollToCaret();
                }));
            }
            catch { }
        }

        public static void SetText(RichTextBox mRichTextBox, string strText, Color mColor, bool bBold = false, float size = 16)
        {
            // Invoke runs the lambda on the box's UI thread and waits for it. Called from
            // AddLogText, the code is already on that thread and runs directly.
            mRichTextBox.Invoke((System.EventHandler)((d, e) =>
                {
                    //设置字体（要在文本内容改变前设置，对于RichTextBox是追加的内容）
                    SetFont(mRichTextBox, mColor, bBold, size);
                    mRichTextBox.SelectedText = strText;
                }));
        }

        public static void SetFont(RichTextBox mRichTextBox, Color mColor, bool bBold = false, float size = 16)
        {
            // Colour and font apply to the current selection, which AddLogText puts at the end of
            // the text, so they format the text inserted next. The size is given in pixels.
            mRichTextBox.SelectionColor = mColor;
            if (bBold)
                mRichTextBox.SelectionFont = new Font("Segoe UI", size, FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 134);
            else
                mRichTextBox.SelectionFont = new Font("Segoe UI", size, FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);

        }


        public static void SetErrorColor(Color InColor)
        {
            // AddLogText catches a missing box, but this method checks for null first instead.
            if (textBox_Msg != null)
            {
                textBox_Msg.BeginInvoke((System.EventHandler)((d, e) =>
                {
                    textBox_Msg.BackColor = InColor;
                }));
            }
        }
    }
}
