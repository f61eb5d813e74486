/*
 * Tests the Registers bit-grid control (aliased Bits) on a real Form, one behaviour per test:
 * layout, bit states, colours, the R and W buttons, mouse events, linked bits and attached
 * controls. Each test starts from a fresh control "a" with two eight-bit registers, and `Create`
 * hooks all seven of its events to one shared list as lines like "a changed 1.0". A test can
 * therefore check which events fired, and in what order, by comparing that list. The static
 * helpers find child controls by their Tag: bit labels carry a bit_tag, hex labels carry the
 * register number as an int, and name and header labels carry no Tag. Buttons carry their register
 * and are told apart by their text, "R" or "W". Mouse input comes from Ui.MouseClick, or from
 * Ui.Raise with the name of an On... method.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using LorreVia.Registers;
using Bits = LorreVia.Registers.Registers;

namespace Tests
{
    /// <summary>
    /// RequiresSTA runs the tests on a single-threaded apartment thread, which Windows Forms
    /// controls and Form.Show expect.
    /// </summary>
    [TestFixture, RequiresSTA]
    public class BitRegistersTests
    {
        /// <summary>
        /// Owns every control that `Create` adds; disposing it in TearDown disposes them too.
        /// </summary>
        Form host;
        Bits r;
        /// <summary>
        /// Shared by all controls made with `Create`. The name prefix keeps the events of "a" and
        /// "b" apart in L5.
        /// </summary>
        List<string> events;

        [SetUp]
        public void Open()
        {
            host = new Form();
            events = new List<string>();
            r = Create("a");
        }

        [TearDown]
        public void Close()
        {
            host.Dispose();
        }

        /// <summary>
        /// Sets the sizes and DisplayRegValues before the control is added to the form, so its
        /// first layout already has two eight-bit registers with hex labels.
        /// </summary>
        Bits Create(string name)
        {
            Bits b = new Bits();
            b.AutoSize = true;
            b.RegCount = 2;
            b.BitCount = 8;
            b.DisplayRegValues = true;
            b.BitChanged += delegate(object s, BitEvent e) { events.Add(name + " changed " + e.reg + "." + e.bit); };
            b.BitClicked += delegate(object s, BitEvent e) { events.Add(name + " clicked " + e.reg + "." + e.bit); };
            b.BitColorChanged += delegate(object s, BitEvent e) { events.Add(name + " colour " + e.reg + "." + e.bit); };
            b.MouseEnteringBit += delegate(object s, BitEvent e) { events.Add(name + " enter " + e.reg + "." + e.bit); };
            b.MouseLeavingBit += delegate(object s, BitEvent e) { events.Add(name + " leave " + e.reg + "." + e.bit); };
            b.ReadRegister += delegate(object s, RegisterEvent e) { events.Add(name + " read " + e.reg); };
            b.WriteRegister += delegate(object s, RegisterEvent e) { events.Add(name + " write " + e.reg); };
            host.Controls.Add(b);
            host.Show();
            return b;
        }

        /// <summary>
        /// Single throws if no label or more than one label matches, so each lookup also checks
        /// that the bit label exists exactly once.
        /// </summary>
        static Label Bit(Bits b, int reg, int bit)
        {
            return b.Controls.OfType<Label>().Single(l => l.Tag is Bits.bit_tag && ((Bits.bit_tag)l.Tag).reg == reg && ((Bits.bit_tag)l.Tag).bit == bit);
        }

        /// <summary>
        /// Untagged labels include the bit-number headers as well (L4 finds one with text "3").
        /// This helper relies on the name labels coming first among them in Controls order.
        /// </summary>
        static Label Name(Bits b, int reg)
        {
            return b.Controls.OfType<Label>().Where(l => l.Tag == null).ElementAt(reg);
        }

        static Label Hex(Bits b, int reg)
        {
            return b.Controls.OfType<Label>().Single(l => l.Tag is int && (int)l.Tag == reg);
        }

        static Button Button(Bits b, string text, int reg)
        {
            return b.Controls.OfType<Button>().Single(x => x.Text == text && (int)x.Tag == reg);
        }

        /// <summary>
        /// Once the layout has been rebuilt, the count should be RegCount times BitCount.
        /// </summary>
        static int BitLabels(Bits b)
        {
            return b.Controls.OfType<Label>().Count(l => l.Tag is Bits.bit_tag);
        }

        [Test]
        public void L1_LayoutBuiltAndRebuilt()
        {
            // 2 registers × 8 bits gives 16 labels. Bit 0 lies to the right of bit 7, register 1
            // lies below register 0, and the hex label lies to the right of the bits.
            r.RegNames = new string[] { "CTRL", "STAT" };
            Assert.AreEqual(16, BitLabels(r));
            Assert.AreEqual("CTRL", Name(r, 0).Text);
            Assert.Greater(Bit(r, 0, 0).Left, Bit(r, 0, 7).Left);
            Assert.Greater(Bit(r, 1, 0).Top, Bit(r, 0, 0).Top);
            Assert.Greater(Hex(r, 0).Left, Bit(r, 0, 0).Left);
            // A register that has never been given a value shows "??".
            Assert.AreEqual("??", Hex(r, 1).Text);
            int width = Bit(r, 0, 0).Width, size = r.Width;
            // With AutoSize set, wider padding widens each bit label and the control as well.
            r.HorizontalPadding = 20;
            Assert.Greater(Bit(r, 0, 0).Width, width);
            Assert.Greater(r.Width, size);

            r.RegCount = 3;
            // A register added without a name gets the default name "reg" plus its index.
            Assert.AreEqual("reg2", Name(r, 2).Text);
            r.DisplayRegValues = false;
            Assert.IsFalse(r.Controls.OfType<Label>().Any(l => l.Tag is int));

            // While layout is suspended, property changes don't rebuild the labels. BitCount 4
            // still leaves the old 3 × 8 = 24 labels.
            r.SuspendLayout();
            r.BitCount = 4;
            Assert.AreEqual(24, BitLabels(r));
            // PerformLayout rebuilds anyway, giving 3 × 4 = 12. The later RegCount of 1 waits for
            // ResumeLayout, which gives 1 × 4 = 4.
            r.PerformLayout();
            Assert.AreEqual(12, BitLabels(r));
            r.RegCount = 1;
            Assert.AreEqual(12, BitLabels(r));
            r.ResumeLayout();
            Assert.AreEqual(4, BitLabels(r));
            r.SuspendLayout();
            r.RegCount = 2;
            // ResumeLayout(true) applies the pending RegCount of 2, giving 2 × 4 = 8 labels.
            r.ResumeLayout(true);
            Assert.AreEqual(8, BitLabels(r));
        }

        [Test]
        public void L2_BitStatesAndRegisterValue()
        {
            r.SetBitState(0, 0, Bits.BitStates.Active);
            r.SetBitState(0, 1, Bits.BitStates.NoCare);
            Assert.AreEqual("1", Bit(r, 0, 0).Text);
            Assert.AreEqual("X", Bit(r, 0, 1).Text);
            Assert.AreEqual(Bits.BitStates.NoCare, r.GetBitState(0, 1));
            // A bit that was never set reads back as Unknown.
            Assert.AreEqual(Bits.BitStates.Unknown, r.GetBitState(0, 2));

            r.SetRegisterValue(1, 0xA5);
            Assert.AreEqual(0xA5, r.GetRegisterValue(1));
            Assert.AreEqual("A5", Hex(r, 1).Text);
            // Every bit of register 1 was Unknown, so setting 0xA5 changes all eight and raises
            // eight events.
            Assert.AreEqual(8, events.Count(e => e.StartsWith("a changed 1.")));
            events.Clear();
            r.SetRegisterValue(1, 0xA4);
            // 0xA5 and 0xA4 differ only in bit 0, so only one changed event fires.
            CollectionAssert.AreEqual(new string[] { "a changed 1.0" }, events);
        }

        [Test]
        public void L2_HexLabelShowsXForUnknownNibble()
        {
            // 0x3C is 0011 1100. Bit 5 lies in the high nibble, so NoCare there turns the high
            // digit into X. Bit 2 then does the same to the low digit, so Unknown counts like
            // NoCare.
            r.SetRegisterValue(0, 0x3C);
            r.SetBitState(0, 5, Bits.BitStates.NoCare);
            Assert.AreEqual("XC", Hex(r, 0).Text);
            r.SetBitState(0, 2, Bits.BitStates.Unknown);
            Assert.AreEqual("XX", Hex(r, 0).Text);
        }

        [Test]
        public void L3_BitColoursAndWriteButton()
        {
            r.SetRegisterValue(0, 0);
            // After the value is set every bit is known and none is NoSync, so W stays off.
            Assert.IsFalse(Button(r, "W", 0).Enabled);
            r.SetBitColor(0, 1, Bits.BitColor.NoSync);
            Assert.AreEqual(Color.Yellow, Bit(r, 0, 1).BackColor);
            Assert.AreEqual(Bits.BitColor.NoSync, r.GetBitColor(0, 1));
            Assert.IsTrue(r.TestBitColor(0, 1, Bits.BitColor.NoSync));
            Assert.IsTrue(Button(r, "W", 0).Enabled);
            Assert.Contains("a colour 0.1", events);

            // HighLight is combined with the sync state, giving NoSyncHighLight. NoHighLight
            // removes only the highlight.
            r.ModifyBitColor(0, 1, Bits.BitColor.HighLight);
            Assert.AreEqual(Bits.BitColor.NoSyncHighLight, r.GetBitColor(0, 1));
            r.ModifyBitColor(0, 1, Bits.BitColor.NoHighLight);
            Assert.AreEqual(Bits.BitColor.NoSync, r.GetBitColor(0, 1));
            r.ModifyBitColor(0, 2, Bits.BitColor.HighLight);
            Assert.AreEqual(Bits.BitColor.HighLight, r.GetBitColor(0, 2));
            // A bit that is only highlighted still passes the Synced test.
            Assert.IsTrue(r.TestBitColor(0, 2, Bits.BitColor.Synced));

            r.SetBitColor(0, 1, Bits.BitColor.Default);
            // Setting the last NoSync bit back to Default turns W off again.
            Assert.IsFalse(Button(r, "W", 0).Enabled);
        }

        [Test]
        public void L3_WriteButtonWaitsForUnknownEnabledBits()
        {
            r.SetBitState(1, 0, Bits.BitStates.Active);
            r.SetBitColor(1, 0, Bits.BitColor.NoSync);
            // Bit 0 is out of sync, but bits 1–7 are Unknown and writable, so W stays off.
            Assert.IsFalse(Button(r, "W", 1).Enabled);
            for (int i = 1; i < 8; i++)
                r.SetBitType(1, i, Bits.BitType.ReadOnly);
            // With the unknown bits made ReadOnly, a NoSyncHighLight bit is enough to turn W on.
            r.SetBitColor(1, 0, Bits.BitColor.NoSyncHighLight);
            Assert.IsTrue(Button(r, "W", 1).Enabled);
        }

        [Test]
        public void L4_MouseOnBitsAndButtons()
        {
            Ui.MouseClick(Bit(r, 1, 3));
            Ui.MouseClick(Button(r, "R", 1));
            r.EnableWriteButton(0);
            Ui.MouseClick(Button(r, "W", 0));
            // The list holds only these three events, in the order the clicks were made.
            CollectionAssert.AreEqual(new string[] { "a clicked 1.3", "a read 1", "a write 0" }, events);

            Ui.Raise(Bit(r, 1, 3), "OnMouseEnter", System.EventArgs.Empty);
            Assert.AreEqual(r.HighLight, Name(r, 1).BackColor);
            // Hovering a bit highlights its register's name label and the header label with the
            // bit number.
            Assert.AreEqual(r.HighLight, r.Controls.OfType<Label>().Single(l => l.Tag == null && l.Text == "3").BackColor);
            Ui.Raise(Bit(r, 1, 3), "OnMouseLeave", System.EventArgs.Empty);
            Assert.AreEqual(r.BackColor, Name(r, 1).BackColor);
            // Skips the three click events recorded above.
            CollectionAssert.AreEqual(new string[] { "a enter 1.3", "a leave 1.3" }, events.Skip(3).ToArray());
        }

        [Test]
        public void L5_SynchronizedBitsPassEverythingOnce()
        {
            Bits b = Create("b");
            // The link is set up in both directions. The states and colours checked next travel
            // both ways.
            r.SynchronizeBits(0, 2, b, 1, 5);
            b.SynchronizeBits(1, 5, r, 0, 2);

            r.SetBitState(0, 2, Bits.BitStates.Active);
            Assert.AreEqual(Bits.BitStates.Active, b.GetBitState(1, 5));
            b.SetBitColor(1, 5, Bits.BitColor.NoSync);
            Assert.AreEqual(Bits.BitColor.NoSync, r.GetBitColor(0, 2));
            events.Clear();

            Ui.MouseClick(Bit(r, 0, 2));
            Ui.Raise(Bit(b, 1, 5), "OnMouseEnter", System.EventArgs.Empty);
            Ui.MouseClick(Button(b, "R", 1));
            Ui.MouseClick(Button(r, "W", 0));
            // Each click, hover or button press reaches the linked bit once, with no echo back.
            // AreEquivalent ignores the order of the events.
            CollectionAssert.AreEquivalent(new string[] { "b clicked 1.5", "a clicked 0.2", "a enter 0.2", "b enter 1.5",
                "a read 0", "b read 1", "b write 1", "a write 0" }, events);
            // A hover on b's bit 1.5 also highlights the name of r's linked register.
            Assert.AreEqual(r.HighLight, Name(r, 0).BackColor);
        }

        [Test]
        public void L6_AttachedControlsLightAndLeaveWhenDisposed()
        {
            CheckBox first = new CheckBox(), second = new CheckBox();
            Color normal = first.BackColor;
            r.AddControl(0, 4, first);
            r.AddControl(0, 4, second);
            // Controls attached to the same bit are kept in the order they were added.
            CollectionAssert.AreEqual(new Control[] { first, second }, r.GetControls(0, 4));

            Ui.Raise(Bit(r, 0, 4), "OnMouseEnter", System.EventArgs.Empty);
            Assert.AreEqual(r.HighLight, first.BackColor);
            Ui.Raise(Bit(r, 0, 4), "OnMouseLeave", System.EventArgs.Empty);
            // On leave, an attached control gets back its own BackColor, not the Bits control's
            // colour.
            Assert.AreEqual(normal, first.BackColor);

            second.Dispose();
            // A disposed control drops out of the bit's list by itself.
            CollectionAssert.AreEqual(new Control[] { first }, r.GetControls(0, 4));
            r.RemoveControl(0, 4, first);
            // Removing the last attached control gives null, not an empty list.
            Assert.IsNull(r.GetControls(0, 4));
        }

        [Test]
        public void L7_BitTypesAndButtonEnables()
        {
            r.SetBitType(0, 4, Bits.BitType.ReadOnly);
            Assert.AreEqual(Bits.BitType.ReadOnly, r.GetBitType(0, 4));
            Assert.IsFalse(Bit(r, 0, 4).Enabled);
            r.SetBitType(0, 4, Bits.BitType.WriteOnly);
            // WriteOnly is not kept separately and reads back as ReadWrite.
            Assert.AreEqual(Bits.BitType.ReadWrite, r.GetBitType(0, 4));

            r.EnableReadButtons = false;
            Assert.IsFalse(Button(r, "R", 1).Enabled);
            // With the automatic enable switched off, EnableWriteButton and DisableWriteButton
            // still set the W button for one register.
            r.EnableWriteButton(1);
            Assert.IsTrue(Button(r, "W", 1).Enabled);
            r.DisableWriteButton(1);
            Assert.IsFalse(Button(r, "W", 1).Enabled);

            r.EnableWriteButtons = false;
            r.SetRegisterValue(0, 1);
            r.SetBitColor(0, 0, Bits.BitColor.NoSync);
            // Every bit is known after SetRegisterValue, so only the EnableWriteButtons switch
            // keeps W off for the NoSync bit.
            Assert.IsFalse(Button(r, "W", 0).Enabled);
        }
    }
}
