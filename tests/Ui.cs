using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Plot3D.Editor3D;

// The forms share static timers and DebugDfn's static log box, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorsaNo.Tests
{
    /// <summary>
    /// Drives the forms as a user would: pumps their messages, answers their modal windows and
    /// reads their private parts.
    /// </summary>
    static class Ui
    {
        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "LorsaNo.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Opens the etalon window as the program does: MainForm shown, its etalon button clicked.
        /// </summary>
        public static EtalonForm OpenEtalon(out MainForm main)
        {
            main = new MainForm();
            main.Show();
            Field<Button>(main, "btn_etalon").PerformClick();
            EtalonForm etalon = Application.OpenForms.OfType<EtalonForm>().Last();
            Pump(100);
            return etalon;
        }

        public static void Close(MainForm main)
        {
            foreach (EtalonForm etalon in Application.OpenForms.OfType<EtalonForm>().ToArray())
                etalon.Close();
            main.Close();
        }

        public static bool PumpUntil(Func<bool> done, int milliseconds = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        public static void Pump(int milliseconds)
        {
            PumpUntil(() => false, milliseconds);
        }

        /// <summary>
        /// Runs the action and answers each modal window it opens: a file dialog gets fileName,
        /// or is cancelled when that is null; a message box is closed. Returns the messages shown.
        /// </summary>
        public static List<string> Answering(Action action, string fileName = null)
        {
            List<string> messages = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    string type = form.GetType().Name;
                    if (type == "MessageBoxForm")
                    {
                        messages.Add((string)Field<object>(form, "msgbox_text"));
                        form.Close();
                    }
                    else if (type == "DialogForm")
                    {
                        if (fileName == null)
                        {
                            form.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
                            continue;
                        }
                        form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                        form.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return messages;
        }

        public static T Field<T>(object owner, string name)
        {
            Type type = owner as Type ?? owner.GetType();
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .GetValue(owner is Type ? null : owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        public static void Click(Form form, string button)
        {
            Field<Button>(form, button).PerformClick();
        }

        public static string Log(EtalonForm etalon)
        {
            Application.DoEvents();
            return Field<RichTextBox>(etalon, "text_etalon_info").Text;
        }

        public static Plot3D.Editor3D Editor(EtalonForm etalon)
        {
            return Field<Plot3D.Editor3D>(etalon, "editor3D");
        }

        /// <summary>
        /// The scatter shapes that the plot holds now.
        /// </summary>
        public static List<cShape3D> Shapes(EtalonForm etalon)
        {
            return Field<List<cRenderData>>(Editor(etalon), "renderData").OfType<cScatterData>().SelectMany(d => d.Shapes).ToList();
        }

        /// <summary>
        /// Writes an etalon file and imports it through the import button and its dialog.
        /// </summary>
        public static string Import(EtalonForm etalon, params string[] lines)
        {
            string file = Path.Combine(TempDir(), "etalon.mpf");
            File.WriteAllLines(file, lines);
            Answering(() => Click(etalon, "btn_etalon_import"), file);
            return file;
        }
    }
}
