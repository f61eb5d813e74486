/*
 * Tests the EVM Registers control, which hosts a DataGridView as its first child with one row per
 * register. Column 10 holds the hex value, column 11 the write cell, column 12 the read cell, and
 * bit n sits in column 9 − n. Every Notify StatusObject goes into `notes`, and tests check its
 * State, RegisterNumber and BitPosition by position in that list. Clicks, hovers and hex edits are
 * driven by raising the grid's cell event methods through Ui.Raise.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;
using EVTARIX.obvoDex.EVM;

namespace Tests
{
    [TestFixture, RequiresSTA]
    public class EvmGridTests
    {
        Form host;
        EVTARIX.obvoDex.EVM.Registers g;
        DataGridView grid;
        List<StatusObject> notes;

        [SetUp]
        public void Open()
        {
            g = new EVTARIX.obvoDex.EVM.Registers();
            notes = new List<StatusObject>();
            g.Notify += delegate(StatusObject s) { notes.Add(s); };
            host = new Form();
            host.Controls.Add(g);
            host.Show();
            // Assumes the grid is the control's first child.
            grid = (DataGridView)g.Controls[0];
        }

        [TearDown]
        public void Close()
        {
            host.Dispose();
        }

        DataGridViewCell Cell(int reg, int column)
        {
            return grid.Rows[reg].Cells[column];
        }

        DataGridViewCell Bit(int reg, int bit)
        {
            // Bit 7 lands in column 2 and bit 0 in column 9.
            return Cell(reg, 9 - bit);
        }

        void Click(int reg, int column)
        {
            Ui.Raise(grid, "OnCellContentClick", new DataGridViewCellEventArgs(column, reg));
        }

        /// <summary>
        /// Raises begin-edit before the value changes and end-edit after it, as a user edit does.
        /// E5 shows that bad input gets its old value back.
        /// </summary>
        void Edit(int reg, string text)
        {
            Ui.Raise(grid, "OnCellBeginEdit", new DataGridViewCellCancelEventArgs(10, reg));
            Cell(reg, 10).Value = text;
            Ui.Raise(grid, "OnCellEndEdit", new DataGridViewCellEventArgs(10, reg));
        }

        void AssertNotified(WhatHappened state, int reg, int index)
        {
            Assert.AreEqual(state, notes[index].State);
            Assert.AreEqual(reg, notes[index].RegisterNumber);
        }

        [Test]
        public void E1_RegisterValueSetAndGot()
        {
            // 0x0F sets bits 0–3 to "1" and bit 4 to "0".
            g.SetRegValue(3, 0x0F, Editor.Hardware);
            Assert.AreEqual("0F", Cell(3, 10).Value);
            Assert.AreEqual("1", Bit(3, 3).Value);
            Assert.AreEqual("0", Bit(3, 4).Value);
            AssertNotified(WhatHappened.RegisterValueEdited_ByHardware, 3, 0);

            g.SetRegValue(3, 0x0E, Editor.Control);
            AssertNotified(WhatHappened.RegisterValueEdited_ByControl, 3, 1);
            // Only bit 0 changes from 0x0F to 0x0E, and it turns red. Bit 1, which did not change,
            // keeps the normal text colour.
            Assert.AreEqual(Color.Red, Bit(3, 0).Style.ForeColor);
            Assert.AreEqual(SystemColors.ControlText, Bit(3, 1).Style.ForeColor);

            Click(3, 9 - 4);
            // Clicking bit 4 sets it: 0x0E | 0x10 = 0x1E. Passing false leaves the grey mark on
            // the clicked bit.
            Assert.AreEqual(0x1E, g.GetRegValue(3, false));
            Assert.AreEqual(Color.LightGray, Bit(3, 4).Style.BackColor);
            // Passing true returns the same value and also clears the grey mark.
            Assert.AreEqual(0x1E, g.GetRegValue(3, true));
            Assert.AreEqual(Color.White, Bit(3, 4).Style.BackColor);
        }

        [Test]
        public void E2_BitValueSetAndGot()
        {
            g.SetBitValue(4, 2, 1, Editor.File);
            // On a fresh register, setting bit 2 alone gives 0x04, so the other bits count as 0.
            Assert.AreEqual("04", Cell(4, 10).Value);
            AssertNotified(WhatHappened.RegisterValueEdited_ByFile, 4, 0);
            Assert.AreEqual(1, g.GetBitvalue(4, 2));
            Assert.AreEqual(0, g.GetBitvalue(4, 3));
            Assert.AreEqual(0x04, g.GetRegValue(4, false));
        }

        [Test]
        public void E3_BitClickTogglesAndNotifies()
        {
            g.SetRegValue(5, 0x00, Editor.Hardware);
            notes.Clear();
            Click(5, 9 - 1);
            Assert.AreEqual("1", Bit(5, 1).Value);
            Assert.AreEqual("02", Cell(5, 10).Value);
            Assert.AreEqual(Color.LightGray, Bit(5, 1).Style.BackColor);
            // A click gives two notes: BitClicked with the bit position, then
            // RegisterValueEdited_ByGrid.
            AssertNotified(WhatHappened.BitClicked, 5, 0);
            Assert.AreEqual(1, notes[0].BitPosition);
            AssertNotified(WhatHappened.RegisterValueEdited_ByGrid, 5, 1);

            Click(5, 9 - 1);
            Assert.AreEqual("00", Cell(5, 10).Value);
            // Clicking the bit back to its earlier value removes the grey mark.
            Assert.AreEqual(Color.White, Bit(5, 1).Style.BackColor);
        }

        [Test]
        public void E3_UnknownBitClearsRegister_DisabledBitStays()
        {
            g.SetBitWriteEnabled(6, 7, false);
            // A click on a bit of a register with no value clears the whole register to 00 instead
            // of setting the bit. Bit 7, which cannot be written, keeps showing "-".
            Click(6, 9 - 2);
            Assert.AreEqual("00", Cell(6, 10).Value);
            Assert.AreEqual("0", Bit(6, 0).Value);
            Assert.AreEqual("-", Bit(6, 7).Value);
            Assert.AreEqual(2, notes.Count);

            // Clicking a bit that cannot be written changes nothing and sends no note.
            Click(6, 9 - 7);
            Assert.AreEqual("-", Bit(6, 7).Value);
            Assert.AreEqual(2, notes.Count);
        }

        [Test]
        public void E4_WriteAndReadCellsNotifyOnlyWhileShown()
        {
            Click(7, 11);
            Click(7, 12);
            AssertNotified(WhatHappened.WriteButtonClicked, 7, 0);
            AssertNotified(WhatHappened.ReadButtonClicked, 7, 1);

            g.SetRegWriteEnabled(7, false);
            g.SetRegReadEnabled(7, false);
            Click(7, 11);
            Click(7, 12);
            // With read and write disabled, clicks on those cells send nothing.
            Assert.AreEqual(2, notes.Count);
        }

        [Test]
        public void E5_HexCellEdited()
        {
            g.SetRegValue(8, 0x01, Editor.Hardware);
            g.SetBitWriteEnabled(8, 7, false);
            notes.Clear();
            Edit(8, "3c");
            // Lower-case hex is accepted and shown in upper case. 0x3C sets bit 5.
            Assert.AreEqual("3C", Cell(8, 10).Value);
            Assert.AreEqual("1", Bit(8, 5).Value);
            Assert.AreEqual("0", Bit(8, 0).Value);
            // Bit 0 went from 1 (in 0x01) to 0, so it turns grey. Bit 6 stays 0 and stays white.
            Assert.AreEqual(Color.LightGray, Bit(8, 0).Style.BackColor);
            Assert.AreEqual(Color.White, Bit(8, 6).Style.BackColor);
            AssertNotified(WhatHappened.RegisterValueEdited_ByGrid, 8, 0);
        }

        [Test]
        public void E5_BadHexOrWriteDisabledGetsOldValue()
        {
            g.SetRegValue(9, 0x42, Editor.Hardware);
            notes.Clear();
            // Text that is not hex gets the old "42" back and sends no note.
            Edit(9, "zz");
            Assert.AreEqual("42", Cell(9, 10).Value);
            g.SetRegWriteEnabled(9, false);
            Edit(9, "10");
            Assert.AreEqual("42", Cell(9, 10).Value);
            // A register that cannot be written rejects the edit, and its bits keep 0x42 (bit 6 is
            // 1).
            Assert.AreEqual("1", Bit(9, 6).Value);
            Assert.AreEqual(0, notes.Count);
        }

        [Test]
        public void E6_ReadAndWriteEnables()
        {
            Assert.IsTrue(g.GetRegReadEnabled(1));
            g.SetRegReadEnabled(1, false);
            Assert.IsFalse(g.GetRegReadEnabled(1));
            Assert.AreEqual("-", Cell(1, 12).Value);

            g.SetRegWriteEnabled(1, false);
            Assert.IsFalse(g.GetRegWriteEnabled(1));
            // Disabling write colours both the bits and the hex cell LemonChiffon.
            Assert.AreEqual(Color.LemonChiffon, Bit(1, 3).Style.BackColor);
            Assert.AreEqual(Color.LemonChiffon, Cell(1, 10).Style.BackColor);
            g.SetRegWriteEnabled(1, true);
            // Re-enabling the register makes its bits writable and white again.
            Assert.IsTrue(g.GetBitWriteEnabled(1, 3, true));
            Assert.AreEqual(Color.White, Bit(1, 3).Style.BackColor);

            g.SetBitWriteEnabled(1, 3, false);
            Assert.IsFalse(g.GetBitWriteEnabled(1, 3, false));
            Assert.AreEqual(Color.LemonChiffon, Bit(1, 3).Style.BackColor);
            g.SetBitReadEnabled(1, 3, false);
            Assert.IsFalse(g.GetBitReadEnabled(1, 3, false));
        }

        [Test]
        public void E7_NamesAndDescriptions()
        {
            g.SetRegName(2, "CONTROL");
            g.SetRegDescription(2, "Device control");
            g.SetBitName(2, 5, "EN");
            Assert.AreEqual("CONTROL", g.GetRegName(2));
            Assert.AreEqual("Device control", g.GetRegDescription(2));
            Assert.AreEqual("EN", g.GetBitName(2, 5));
            // A bit's name also becomes the tooltip of its cell.
            Assert.AreEqual("EN", Bit(2, 5).ToolTipText);
        }

        [Test]
        public void E8_RowsHeightAndColumns()
        {
            // Both ends of the range are included, so row 12 stays hidden after row 11 is shown
            // again.
            g.RowsHide(10, 12);
            Assert.IsFalse(g.Get_isRowShown(11));
            g.RowsShow(11, 11);
            Assert.IsTrue(g.Get_isRowShown(11));
            Assert.IsFalse(g.Get_isRowShown(12));

            g.SeHeight_InRows(5);
            // The height is 23 + rows × 22 + 1; for 5 rows that is 134.
            Assert.AreEqual(23 + 5 * 22 + 1, g.Height);
            g.SetHeight_InPixels(200);
            // 200 pixels holds exactly 8 rows: 23 + 176 + 1 = 200.
            Assert.AreEqual(23 + 8 * 22 + 1, g.Height);

            g.setColumnWidthToMedium();
            Assert.AreEqual(20, grid.Columns["D0"].Width);
            g.setColumnWidthToWide();
            Assert.AreEqual(25, grid.Columns["D0"].Width);
            Assert.AreEqual(40, grid.Columns["RegAddress"].Width);
        }

        [Test]
        public void E9_BitHoverAndHighlight()
        {
            Ui.Raise(grid, "OnCellMouseEnter", new DataGridViewCellEventArgs(9 - 3, 2));
            Ui.Raise(grid, "OnCellMouseLeave", new DataGridViewCellEventArgs(9 - 3, 2));
            AssertNotified(WhatHappened.BitHovered, 2, 0);
            Assert.AreEqual(3, notes[0].BitPosition);
            // Enter gives BitHovered with the bit position, and leave gives BitHoverEnd.
            AssertNotified(WhatHappened.BitHoverEnd, 2, 1);

            g.SetRegValue(2, 0x08, Editor.Hardware);
            g.SetBitHighLight(2, 3, true);
            Assert.AreEqual(Color.Cyan, Bit(2, 3).Style.BackColor);
            g.SetBitHighLight(2, 3, false);
            Assert.AreEqual(Color.White, Bit(2, 3).Style.BackColor);
            // The highlight changes only the back colour; the red text colour on bit 3 stays.
            Assert.AreEqual(Color.Red, Bit(2, 3).Style.ForeColor);
        }
    }
}
