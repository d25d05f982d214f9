/*
 * Checks how Form1 uses the radio. Phone.SetCell writes the cell the radio reports, and each test
 * reads the status box, the cell list or the Cells registry key.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WifiLocations.Tests
{
    public class RadioTests
    {
        [Fact]
        public void StartShowsTheCurrentCellAndRunsTheWatcher()
        {
            Phone.SetCell("1234-5678");
            Form1 form = Phone.StartForm1();
            Assert.Equal("Current Cell : 1234-5678", Phone.Get<TextBox>(form, "textBox1").Text);
            Assert.True(Phone.WaitFor(() => WifiActivator.running));
        }

        [Fact]
        public void AddCurrentCellStoresItOnceAndNothingOnARadioError()
        {
            Form1 form = Phone.StartForm1();
            Phone.SetCell("2000-1");
            Phone.Click(form, "button1");
            // A new cell is stored with the value "NA" and shown in the list with the name "No
            // Name".
            Assert.Equal("NA", Phone.Key("Cells").GetValue("2000-1"));
            Assert.Contains("2000-1,No Name", Phone.Get<ListBox>(form, "listBox1").Items.Cast<string>());

            Phone.Click(form, "button1");
            Assert.Equal("Location already exists, no need to add again!", Phone.Get<TextBox>(form, "textBox1").Text);

            int stored = Phone.Key("Cells").ValueCount;
            // A reading that is not a cell must store nothing, so the number of values is compared
            // before and after.
            Phone.SetCell("no cell");
            Phone.Click(form, "button1");
            Assert.Equal(stored, Phone.Key("Cells").ValueCount);
        }

        [Fact]
        public void ScanStoresEachNewCellForSixtySecondsEvenAfterRadioErrors()
        {
            Form1 form = Phone.StartForm1();
            TextBox status = Phone.Get<TextBox>(form, "textBox1");
            Phone.SetCell("no cell");
            // The scan opens a message box, found as a form whose type is nested in MessageBox. It
            // is closed through Invoke on the thread that owns it.
            Phone.Click(form, "button2");
            Form message = null;
            Assert.True(Phone.WaitFor(() => (message = Application.OpenForms.Cast<Form>()
                .FirstOrDefault(f => f.GetType().DeclaringType == typeof(MessageBox))) != null));
            message.Invoke((MethodInvoker)message.Close);

            // Three seconds of readings with no cell must not end the scan.
            Phone.WaitFor(() => false, 3);
            Phone.SetCell("3000-1");
            Assert.True(Phone.WaitFor(() => status.Text == "Found new Cell: 3000-1"));
            Phone.SetCell("3000-2");
            // Up to 70 seconds are allowed so the sixty-second scan can finish and report.
            Assert.True(Phone.WaitFor(() => status.Text == "Scan finished, found cells are added!", 70));
            Assert.Equal("NA", Phone.Key("Cells").GetValue("3000-1"));
            Assert.Contains("3000-2,No Name", Phone.Get<ListBox>(form, "listBox1").Items.Cast<string>());
        }
    }
}
