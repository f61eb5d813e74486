/*
 * NUnit tests for the usb_swiss_army_knife monitor form working against the xUSBProtocol bridge,
 * whose static Attached flag and InputLevels table the tests set to choose what the bridge
 * reports. SetUp builds a fresh form with the bridge attached for every test, and TearDown
 * restores Attached and disposes the form. Most checks search the cmd_mon history text, which the
 * form appends to for each command, alongside return values and the state of controls found by
 * name through Ui.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NUnit.Framework;
using evtarix.usb;
using LED = LEDControl.LEDControl;
using Bridge = xUSBProtocol.xUSBProtocol;

namespace Tests
{
    /// <summary>
    /// RequiresSTA runs the fixture on a single-threaded apartment thread, which WinForms forms and
    /// the clipboard calls need.
    /// </summary>
    [TestFixture, RequiresSTA]
    public class UsbMonitorTests
    {
        usb_swiss_army_knife m;
        ToolStripStatusLabel label;

        [SetUp]
        public void Open()
        {
            // Set before construction, because the constructor looks for the bridge and sets the
            // title and label from what it finds.
            Bridge.Attached = true;
            label = new ToolStripStatusLabel();
            m = new usb_swiss_army_knife(new byte[0], "2.1", label);
        }

        [TearDown]
        public void Close()
        {
            Bridge.Attached = true;
            m.Dispose();
        }

        string History
        {
            // Assertions use Contains or EndsWith on this text, because entries pile up until
            // ClearButton empties it.
            get { return Ui.Find<RichTextBox>(m, "cmd_mon").Text; }
        }

        NumericUpDown Field(string name)
        {
            return Ui.Find<NumericUpDown>(m, name);
        }

        usb_swiss_army_knife.USBCommand GeneralAccess(params byte[] data)
        {
            usb_swiss_army_knife.USBCommand cmd = new usb_swiss_army_knife.USBCommand(usb_swiss_army_knife.USBCommands.GeneralAccess, 64);
            data.CopyTo(cmd.data, 0);
            return cmd;
        }

        [Test]
        public void U1_OpenFindsBridge_DeviceChangeLooksAgain()
        {
            Assert.AreEqual("USB Bridge Command Monitor -- USB Bridge Connected (ver. 2.1)", m.Text);
            Assert.AreEqual("USB Bridge Connected (ver. 2.1)", label.Text);
            Assert.IsTrue(m.USBConnected);
            int changes = 0;
            m.USBConnectionChanged += delegate { changes++; };

            Bridge.Attached = false;
            // 0x219 is WM_DEVICECHANGE; WndProc is protected, so it is invoked by reflection with
            // the message in a one-element argument array.
            object[] msg = { Message.Create(m.Handle, 0x219, (IntPtr)7, IntPtr.Zero) };
            typeof(usb_swiss_army_knife).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m, msg);
            StringAssert.Contains("WParam = 7, LParam = 0 -- Total WM_DEVICE_CHANGE Events = 1", History);
            // Handling the message logs it at once, but USBConnected stays true until the form's
            // timer looks again.
            Assert.IsTrue(m.USBConnected, "looked for again only after the timer");

            // Pumps messages for up to 5 s so the timer can fire, miss the detached bridge and
            // raise USBConnectionChanged exactly once.
            Assert.IsTrue(Ui.PumpUntil(() => !m.USBConnected, 5000));
            Assert.AreEqual(1, changes);
            Assert.AreEqual("No USB Bridge Attached", label.Text);
            Assert.AreEqual("USB Bridge Command Monitor -- No USB Bridge Attached", m.Text);
        }

        [Test]
        public void U2_WriteAndReadOneRegister()
        {
            // The form must be visible because Button.PerformClick does nothing when the button
            // cannot be selected.
            m.Show();
            Field("DevAddress").Value = 0x48;
            Field("DevRegister").Value = 0x10;
            Field("DevData").Value = 0x5A;
            // The three spinner values are logged in hex, so 0x48, 0x10 and 0x5A appear as 48, 10
            // and 5A.
            Ui.Find<Button>(m, "WriteButton").PerformClick();
            StringAssert.Contains("Write Register: Addr = 48, Reg = 10, Data = 5A, Status = Success -- Total Register Writes = 1", History);

            Field("DevData").Value = 0;
            Ui.Find<Button>(m, "ReadButton").PerformClick();
            Assert.AreEqual(0x5A, Field("DevData").Value);

            m.WriteI2CByte(0x48, 0x11, 0x77);
            StringAssert.Contains("Total Register Writes = 2", History);
            Assert.AreEqual(0x77, m.ReadI2CByte(0x48, 0x11));
            Assert.AreEqual(0x5A, m.ReadI2CByte(0x48, 0x10));
            Assert.AreEqual(0x5A, Field("DevData").Value);
        }

        [Test]
        public void U3_GpioPinsDrivenAndReadBack()
        {
            m.Show();
            CheckBox gpio3 = Ui.Find<CheckBox>(m, "GPIO3_Setting");
            // OnClick toggles an auto-checking CheckBox, which here also drives pin 3 high, as the
            // 0x88 read below shows.
            Ui.Click(gpio3);
            Assert.IsTrue(gpio3.Checked);
            m.WriteGPIO(0x80, 0x80);
            StringAssert.Contains("Write GPIO Pins: mask = 80, Data = 80, Status = Success", History);
            Assert.IsTrue(Ui.Find<CheckBox>(m, "GPIO7_Setting").Checked);

            Ui.Find<Button>(m, "ReadGPIOButton").PerformClick();
            Assert.AreEqual(LED.ItemModes.LED_On, Ui.Find<LED>(m, "GPIO3_On").Mode);
            Assert.AreEqual(LED.ItemModes.LED, Ui.Find<LED>(m, "GPIO3_Off").Mode);
            Assert.AreEqual(LED.ItemModes.LED_On, Ui.Find<LED>(m, "GPIO4_Off").Mode);
            // 0x88 is bit 3 set by the click plus bit 7 set by WriteGPIO; mask 0xfc covers pins 2
            // to 7.
            Assert.AreEqual(0x88, m.ReadGPIO(0xfc));

            // Mask 0x08 with data 0 clears only pin 3, and the form unticks its checkbox to match.
            m.WriteGPIO(0x08, 0x00);
            Assert.IsFalse(gpio3.Checked);
            Ui.Click(Ui.Find<LED>(m, "GPIO3_On"));
            StringAssert.Contains("Read GPIO Pins: mask = 08, Data = 00", History);
            Assert.AreEqual(LED.ItemModes.LED_On, Ui.Find<LED>(m, "GPIO3_Off").Mode);
            Assert.AreEqual(LED.ItemModes.LED_On, Ui.Find<LED>(m, "GPIO7_On").Mode);

            m.SetGPIOInternalPullups(0x0c, 0x04);
            StringAssert.Contains("Setup GPIO Internal Pull Up Resistors: mask = 0C, Data = 04, Status = Success", History);
        }

        [Test]
        public void U4_I2CBlocksWrittenAndReadBack()
        {
            // The first byte, 0x20, is logged as the command and the other three as data, giving
            // Length = 03.
            m.GenericWriteI2C(0x50, new byte[] { 0x20, 1, 2, 3 });
            // GenericReadI2C sends 0x20 before reading 3 bytes, so it gets back what the write
            // left at that command.
            CollectionAssert.AreEqual(new byte[] { 1, 2, 3 }, m.GenericReadI2C(0x50, new byte[] { 0x20 }, 3));
            StringAssert.Contains("Write Block: DevAddr = 50, Command = 20, Length = 03, Status = Success", History);
            StringAssert.Contains("Read Data:\n 01 02 03\n", History);

            // WriteI2C takes the register separately; only 9 and 8 are logged as written data.
            m.WriteI2C(0x50, 0x30, new byte[] { 9, 8 });
            StringAssert.Contains("Write Data:\n 09 08\n", History);
            CollectionAssert.AreEqual(new byte[] { 9, 8 }, m.ReadI2C(0x50, 0x30, 2, new byte[0]));
        }

        [Test]
        public void U5_GeneralAccessWritesAndReadsInOneAccess()
        {
            m.WriteI2CByte(0x48, 0x05, 0xAB);
            m.WriteI2CByte(0x48, 0x06, 0xCD);
            // After 0x34 comes 0x90, logged as write address 48 (half of 0x90), then a write count
            // of 1, the written byte 0x05 and a read count of 2.
            usb_swiss_army_knife.USBCommand cmd = GeneralAccess(0x34, 0x90, 1, 0x05, 2);
            // False means the access ran; the reply holds the read count at index 0 and the bytes
            // of registers 0x05 and 0x06 at indexes 2 and 3.
            Assert.IsFalse(m.ExecuteUSBCommand(ref cmd));
            Assert.AreEqual(2, cmd.data[0]);
            Assert.AreEqual(0xAB, cmd.data[2]);
            Assert.AreEqual(0xCD, cmd.data[3]);
            StringAssert.Contains("General Access: -- Total Accesses = 1\nWrite Address = 48, Write Count = 1", History);
            StringAssert.Contains("Read Count = 2, Fixed Length Read, Nack Ignored\nReceived data...\n AB CD\nStatus = Success", History);
        }

        [Test]
        public void U5_GeneralAccessAbortsLogAndReturnTrue()
        {
            byte[] far = new byte[64];
            far[2] = 61;
            string[] lines = {
                "Write Length is too long.  Operation aborted.",
                "Read Device Address is placed too far away in output data.  Operation aborted.",
                "Read Data Count is placed too far away in output data.  Operation aborted.",
                "Requested Read Count is too large.  Operation aborted." };
            // Each command breaks one limit and pairs with the abort line of the same index in
            // lines.
            usb_swiss_army_knife.USBCommand[] commands = {
                GeneralAccess(0x10, 0x90, 63),
                GeneralAccess(0x31, 0x90, 61),
                GeneralAccess(0x34, 0x90, 61),
                GeneralAccess(0x25, 0x91, 63) };
            for (int i = 0; i < lines.Length; i++)
            {
                // True means aborted, and the abort line must be the newest text in the history.
                Assert.IsTrue(m.ExecuteUSBCommand(ref commands[i]), lines[i]);
                StringAssert.EndsWith(lines[i] + "\n", History);
            }
            StringAssert.DoesNotContain("General Access:", History);
        }

        [Test]
        public void U6_SpiReadReturnsWhatWasWritten()
        {
            m.WriteSPI(new byte[] { 0x12, 0x34, 0x56 }, 2);
            StringAssert.Contains("SPI Write -- I/O for CS = 2\nData Written...\n 12 34 56\nStatus = Success", History);
            // ReadSPI sends the one command byte 0x80 and reads 3 bytes, which come back as the
            // bytes just written.
            CollectionAssert.AreEqual(new byte[] { 0x12, 0x34, 0x56 }, m.ReadSPI(new byte[] { 0x80 }, 3, 2));
            StringAssert.Contains("Read Command Sent...\n 80\nReceived data...\n 12 34 56\nStatus = Success", History);
        }

        [Test]
        public void U7_Ads7870ConvertsChannelTimesGain()
        {
            Bridge.InputLevels[3] = 100;
            // Three samples of channel 3 with gain argument 2, logged as Gain = 4; each result is
            // 100 × 4 = 400.
            CollectionAssert.AreEqual(new int[] { 400, 400, 400 }, m.ADS7870Convert(3, 3, 2));
            StringAssert.Contains("ADS7870 Conversion -- Channel = 11, Gain = 4", History);
        }

        [Test]
        public void U7_Ads7870OverThirtySamplesInSeveralTransfers()
        {
            Bridge.InputLevels[1] = 7;
            // 65 samples of channel 1 with gain argument 5 each give 7 × 10 = 70.
            int[] results = m.ADS7870Convert(65, 1, 5);
            Assert.AreEqual(65, results.Length);
            CollectionAssert.AreEqual(new int[] { 70 }, new System.Collections.Generic.HashSet<int>(results));
            // 65 samples take three logged conversions, as transfers of 30, 30 and 5 would.
            Assert.AreEqual(3, Regex.Matches(History, "ADS7870 Conversion").Count);
        }

        [Test]
        public void U8_EasyScaleWriteLogged()
        {
            // Arguments map to the log: address 0x72, register 1, data 0x15, port 3, true turns on
            // the acknowledge handshake and false leaves the port low.
            m.WriteEasyScaleByte(0x72, 1, 0x15, 3, true, false, 50e-6, 10e-6, 75e-6);
            StringAssert.Contains("Easy Scale Write -- Device Address = 72, Register Address = 1, Data = 15\n"
                + "   Access on Port 3, Using Acknowledge Handshake, Leaving the Port State Low.\n     Status = Success\n", History);

            usb_swiss_army_knife.USBCommand cmd = new usb_swiss_army_knife.USBCommand(usb_swiss_army_knife.USBCommands.EasyScaleWrite, 6);
            // Raw byte order is address, register, data, port, acknowledge flag and port-state
            // flag, so 0 turns off the handshake and 1 leaves the port high.
            new byte[] { 0x58, 2, 0x0A, 1, 0, 1 }.CopyTo(cmd.data, 0);
            Assert.IsFalse(m.ExecuteUSBCommand(ref cmd));
            StringAssert.Contains("Device Address = 58, Register Address = 2, Data = 0A\n"
                + "   Access on Port 1, Not Using Acknowledge Handshake, Leaving the Port State High.\n     Status = Success\n", History);
        }

        [Test]
        public void U9_EepromWrittenValidatedAndRead()
        {
            byte[] image = { 1, 2, 3, 4, 5 };
            Assert.AreEqual(Bridge.EEPROM_Status.Success, m.WriteEEPROM(image, 0x100));
            Assert.AreEqual(Bridge.EEPROM_Status.Success, m.ValidateEEPROM(image, 0x100));
            Assert.AreEqual(Bridge.EEPROM_Status.Validation_Failed, m.ValidateEEPROM(new byte[] { 1, 2, 9 }, 0x100));
            byte[] back = new byte[5];
            // Reads back into the 5-byte buffer passed by ref, which must then equal the written
            // image.
            Assert.AreEqual(Bridge.EEPROM_Status.Success, m.ReadEEPROM(ref back, 0x100));
            CollectionAssert.AreEqual(image, back);

            ToolStripProgressBar bar = new ToolStripProgressBar();
            // With the progress bar turned on, the write steps the bar to 5 for the 5-byte image;
            // once it is turned off, the read leaves the bar at 0.
            m.TurnOnProgressBar();
            m.WriteEEPROM(image, 0, ref bar);
            Assert.AreEqual(5, bar.Value);
            m.TurnOffProgressBar();
            bar.Value = 0;
            m.ReadEEPROM(ref back, 0, ref bar);
            Assert.AreEqual(0, bar.Value);
        }

        [Test]
        public void U10_RawReportSentAndAnswered()
        {
            byte[] read = null;
            // A null read buffer is accepted; the call hands back the reply, which echoes the
            // three bytes sent.
            usb_swiss_army_knife.USBStatus st = m.ReadWriteUSB(ref read, new byte[] { 0x26, 0xF3, 0x04 });
            Assert.AreEqual(usb_swiss_army_knife.USBStatus.Success, st);
            CollectionAssert.AreEqual(new byte[] { 0x26, 0xF3, 0x04 }, read);
        }

        [Test]
        public void U11_SettingsAndAddressLimits()
        {
            usb_swiss_army_knife.ResistorValue[] three = { usb_swiss_army_knife.ResistorValue.ohm1k, usb_swiss_army_knife.ResistorValue.openDrain, usb_swiss_army_knife.ResistorValue.ohm668 };
            m.PullUps = three;
            // A two-element array is ignored, so the getter still returns the same three-element
            // array object.
            m.PullUps = new usb_swiss_army_knife.ResistorValue[2];
            Assert.AreSame(three, m.PullUps);
            m.P0_PullUps = 5;
            Assert.AreEqual(5, m.P0_PullUps);
            m.bus_speed = Bridge.BusSpeed.kHz400;
            Assert.AreEqual(usb_swiss_army_knife.USBStatus.Success, m.Status);

            // 0xD0 reads back as 0x50 and the DevAddress spinner takes the same maximum, while the
            // register limits pass through unchanged.
            m.DeviceAddressMax = 0xD0;
            m.DeviceAddressMin = 0x10;
            m.RegisterAddressMax = 0x3F;
            m.RegisterAddressMin = 0x02;
            Assert.AreEqual(0x50, m.DeviceAddressMax);
            Assert.AreEqual(0x50, Field("DevAddress").Maximum);
            Assert.AreEqual(0x10, Field("DevAddress").Minimum);
            Assert.AreEqual(0x3F, Field("DevRegister").Maximum);
            Assert.AreEqual(0x02, Field("DevRegister").Minimum);
        }

        [Test]
        public void U12_HistoryCopiedClearedAndMonitorHidden()
        {
            m.Show();
            m.WriteI2CByte(0x48, 1, 2);
            string history = History;
            Ui.Find<Button>(m, "CopyButton").PerformClick();
            Assert.AreEqual(history, Clipboard.GetText());
            Ui.Find<Button>(m, "ClearButton").PerformClick();
            Assert.AreEqual("", History);

            // Hide and Close both leave the form hidden but undisposed, so TearDown can still
            // dispose it.
            Ui.Find<Button>(m, "HideButton").PerformClick();
            Assert.IsFalse(m.Visible);
            m.Show();
            m.Close();
            Assert.IsFalse(m.Visible);
            Assert.IsFalse(m.IsDisposed);
        }

        [Test]
        public void U13_NoBridgeCommandsLogAsPseudo()
        {
            // The SetUp form is disposed before m is replaced; TearDown disposes the new one.
            m.Dispose();
            Bridge.Attached = false;
            m = new usb_swiss_army_knife(new byte[0], "2.1", label);
            Assert.IsFalse(m.USBConnected);
            Assert.AreEqual("No USB Bridge Attached", label.Text);

            // Without a bridge, commands still log, prefixed Pseudo and reporting Success, and
            // reads return 0.
            m.WriteI2CByte(0x48, 0x10, 0x5A);
            StringAssert.Contains("Pseudo Write Register: Addr = 48, Reg = 10, Data = 5A, Status = Success", History);
            Assert.AreEqual(0, m.ReadI2CByte(0x48, 0x10));
            StringAssert.Contains("Pseudo Read Register: Addr = 48, Reg = 10, Data = 00", History);
            m.WriteGPIO(0x04, 0x04);
            Assert.AreEqual(0, m.ReadGPIO(0xfc));
            StringAssert.Contains("Pseudo Read GPIO Pins: mask = FC, Data = 00", History);
        }
    }
}
