using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WifiLocations.Tests
{
    /// <summary>
    /// The stand-in phone of stubs/phone.c, in the folder the test command sets up, and the form
    /// controls the tests press.
    /// </summary>
    static class Phone
    {
        public static readonly string Dir = Environment.GetEnvironmentVariable("WIFILOCS_PHONE");
        public const string WifiDevice = "{98C5250D-C29A-4985-AE5F-AFE5367E5006}\\WLAN1";

        public static void SetCell(string cell)
        {
            File.WriteAllText(Path.Combine(Dir, "cell"), cell + "\n");
        }

        public static string[] Log()
        {
            string log = Path.Combine(Dir, "device.log");
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        public static RegistryKey Key(string name)
        {
            return Registry.LocalMachine.CreateSubKey("SOFTWARE\\WifiLocs\\" + name);
        }

        /// <summary>
        /// Form1 as the program starts it, with the watcher reading the cell every second.
        /// </summary>
        public static Form1 StartForm1()
        {
            Key("Settings").SetValue("interval", "1000");
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(object owner, string control)
        {
            object target = owner.GetType().GetField(control, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
            if (target is MenuItem) ((MenuItem)target).PerformClick();
            else target.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { EventArgs.Empty });
        }

        public static void Select(Form1 form, string item)
        {
            ListBox list = Get<ListBox>(form, "listBox1");
            list.SelectedIndex = list.Items.IndexOf(item);
        }

        /// <summary>
        /// Moves the radio to cell, stores it with "Add Current Cell-ID" and selects it in the list.
        /// </summary>
        public static void AddCurrentCell(Form1 form, string cell)
        {
            SetCell(cell);
            Click(form, "button1");
            Select(form, cell + ",No Name");
        }

        public static T Opened<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Last();
        }

        /// <summary>
        /// Waits, handling the window messages of this thread, until done holds or seconds pass.
        /// </summary>
        public static bool WaitFor(Func<bool> done, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return true;
        }
    }
}
