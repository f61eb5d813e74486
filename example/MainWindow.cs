// The example host program: one window that joins the three parts as the EVM software would.
using System;
using System.Drawing;
using System.Windows.Forms;
using EVTARIX.obvoDex.EVM;
using LorreVia;
using evtarix.usb;

namespace Example
{
    /// <summary>
    /// Lets two register editors read and write single bytes over I2C through the
    /// usb_swiss_army_knife instance, using the device address typed into a text box. The
    /// constructor builds and lays out every control and creates Monitor last. Grid raises a single
    /// Notify event whose State selects a read, a write or a bit highlight. Bits raises separate
    /// read, write and bit-click events. A bit click only changes the display until a write sends
    /// the whole register and resets the bit colours.
    /// </summary>
    public class MainWindow : Form
    {
        public usb_swiss_army_knife Monitor;
        public NumericParser Address;
        public EVTARIX.obvoDex.EVM.Registers Grid = new EVTARIX.obvoDex.EVM.Registers();
        public LorreVia.Registers.Registers Bits = new LorreVia.Registers.Registers();

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainWindow());
        }

        public MainWindow()
        {
            Text = "EVM Example";
            ToolStripStatusLabel usb_status = new ToolStripStatusLabel();
            StatusStrip status_bar = new StatusStrip();
            status_bar.Items.Add(usb_status);

            Button show_monitor = new Button();
            show_monitor.Text = "USB Monitor";
            show_monitor.Location = new Point(8, 8);
            show_monitor.Width = 90;
            show_monitor.Click += delegate { Monitor.Show(); };

            TextBox address = new TextBox();
            address.Location = new Point(110, 9);
            address.Text = "72";
            Address = new NumericParser(address);
            Address.Minimum = 0;
            // Bounds the address to 0–127 so it fits the byte cast in DeviceAddress.
            Address.Maximum = 127;
            Address.LimitValues = true;

            Grid.Location = new Point(8, 40);
            Grid.SeHeight_InRows(12);
            Grid.Notify += new EVTARIX.obvoDex.EVM.Registers.onNotify(Grid_Notify);

            Bits.AutoSize = true;
            Bits.RegCount = 4;
            Bits.BitCount = 8;
            Bits.DisplayRegValues = true;
            // Places Bits 16 pixels to the right of Grid, so Grid must be sized before this line.
            Bits.Location = new Point(Grid.Right + 16, 40);
            Bits.ReadRegister += new LorreVia.Registers.ReadRegisterDelegate(Bits_ReadRegister);
            Bits.BitClicked += new LorreVia.Registers.BitClickedDelegate(Bits_BitClicked);
            Bits.WriteRegister += new LorreVia.Registers.WriteRegisterDelegate(Bits_WriteRegister);

            Controls.AddRange(new Control[] { show_monitor, address, Grid, Bits, status_bar });
            // The extra 32 pixels below Grid leave room for the docked status strip.
            ClientSize = new Size(Bits.Right + 8, Grid.Bottom + 32);

            // Monitor is given the label that was added to the status bar.
            Monitor = new usb_swiss_army_knife(new byte[0], "1.0", usb_status);
        }

        /// <summary>
        /// Every handler reads the address here at event time, so a new value in the text box
        /// applies to the next transfer.
        /// </summary>
        byte DeviceAddress
        {
            get { return (byte)Address.Value; }
        }

        void Grid_Notify(StatusObject s)
        {
            switch (s.State)
            {
                case WhatHappened.ReadButtonClicked:
                    // Stores the byte read from the device and tags it with Editor.Hardware as its
                    // source.
                    Grid.SetRegValue(s.RegisterNumber, Monitor.ReadI2CByte(DeviceAddress, s.RegisterNumber), Editor.Hardware);
                    break;
                case WhatHappened.WriteButtonClicked:
                    Monitor.WriteI2CByte(DeviceAddress, s.RegisterNumber, Grid.GetRegValue(s.RegisterNumber, true));
                    break;
                case WhatHappened.BitHovered:
                    Grid.SetBitHighLight(s.RegisterNumber, s.BitPosition, true);
                    break;
                case WhatHappened.BitHoverEnd:
                    Grid.SetBitHighLight(s.RegisterNumber, s.BitPosition, false);
                    break;
            }
        }

        void Bits_ReadRegister(object sender, LorreVia.Registers.RegisterEvent e)
        {
            // The register number doubles as the I2C register address, so only registers up to 255
            // are reachable.
            Bits.SetRegisterValue(e.reg, Monitor.ReadI2CByte(DeviceAddress, (byte)e.reg));
        }

        void Bits_BitClicked(object sender, LorreVia.Registers.BitEvent e)
        {
            // Toggles the bit, then colours it NoSync to show it differs from the device until
            // written.
            bool active = Bits.GetBitState(e.reg, e.bit) == LorreVia.Registers.Registers.BitStates.Active;
            Bits.SetBitState(e.reg, e.bit, active ? LorreVia.Registers.Registers.BitStates.Inactive : LorreVia.Registers.Registers.BitStates.Active);
            Bits.SetBitColor(e.reg, e.bit, LorreVia.Registers.Registers.BitColor.NoSync);
        }

        void Bits_WriteRegister(object sender, LorreVia.Registers.RegisterEvent e)
        {
            Monitor.WriteI2CByte(DeviceAddress, (byte)e.reg, (byte)Bits.GetRegisterValue(e.reg));
            // Clears the NoSync marks on bits 0 through BitCount−1 (0–7 here) after the write.
            for (int i = 0; i < Bits.BitCount; i++)
                Bits.SetBitColor(e.reg, i, LorreVia.Registers.Registers.BitColor.Default);
        }
    }
}
