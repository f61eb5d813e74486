/*
 * Drives a whole MainWindow from end to end: the address box, the EVM grid, the Bits control and
 * the Monitor, with the register values passing between them. The address is entered as decimal
 * 80, which the log shows in hex as 50.
 */
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using Example;

namespace Tests
{
    [TestFixture, RequiresSTA]
    public class ExampleTests
    {
        [Test]
        public void X1_GridAndBitControlGoThroughMonitorToBridge()
        {
            MainWindow w = new MainWindow();
            w.Show();
            TextBox address = w.Controls.OfType<TextBox>().Single();
            address.Text = "80";
            // Enter confirms the typed address.
            Ui.Raise(address, "OnKeyPress", new KeyPressEventArgs('\r'));
            Assert.AreEqual(80, w.Address.Value);

            DataGridView grid = (DataGridView)w.Grid.Controls[0];
            w.Grid.SetRegValue(2, 0xA5, EVTARIX.obvoDex.EVM.Editor.Control);
            // The write cell (column 11) sends the grid value to register 2, where the Monitor
            // reads back 0xA5.
            Ui.Raise(grid, "OnCellContentClick", new DataGridViewCellEventArgs(11, 2));
            Assert.AreEqual(0xA5, w.Monitor.ReadI2CByte(80, 2));
            w.Grid.SetRegValue(2, 0x00, EVTARIX.obvoDex.EVM.Editor.Control);
            // The read cell (column 12) replaces the 0x00 set only in the grid with the device's
            // 0xA5.
            Ui.Raise(grid, "OnCellContentClick", new DataGridViewCellEventArgs(12, 2));
            Assert.AreEqual(0xA5, w.Grid.GetRegValue(2, false));

            Button read = w.Bits.Controls.OfType<Button>().Single(b => b.Text == "R" && (int)b.Tag == 2);
            Button write = w.Bits.Controls.OfType<Button>().Single(b => b.Text == "W" && (int)b.Tag == 2);
            Label bit1 = w.Bits.Controls.OfType<Label>().Single(l => l.Tag is LorreVia.Registers.Registers.bit_tag
                && ((LorreVia.Registers.Registers.bit_tag)l.Tag).reg == 2 && ((LorreVia.Registers.Registers.bit_tag)l.Tag).bit == 1);
            Ui.MouseClick(read);
            Assert.AreEqual(0xA5, w.Bits.GetRegisterValue(2));
            // Clicking bit 1 sets it: 0xA5 | 0x02 = 0xA7. The bit is now out of sync, so W turns
            // on.
            Ui.MouseClick(bit1);
            Assert.IsTrue(write.Enabled);
            Ui.MouseClick(write);
            Assert.AreEqual(0xA7, w.Monitor.ReadI2CByte(80, 2));
            // After the write, W turns off again.
            Assert.IsFalse(write.Enabled);
            StringAssert.Contains("Write Register: Addr = 50, Reg = 02, Data = A7", Ui.Find<RichTextBox>(w.Monitor, "cmd_mon").Text);
            w.Monitor.Dispose();
            w.Dispose();
        }
    }
}
