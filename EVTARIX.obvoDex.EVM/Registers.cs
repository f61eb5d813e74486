/*
 * Shows 256 one-byte registers in a grid, one row per register. Each row has a name, a hex
 * address, eight bit cells (bit 7 on the left), an editable hex value and Write/Read buttons. Host
 * code sets values, names and enable flags through the public methods, which write both the grid
 * cells and the matching _RegStruct entry; row index, register address and _RegStruct index are
 * always the same number. Values set from outside are compared with ShadowValue and differing bits
 * are drawn in red. Grid edits (bit clicks or hex entry) are compared with the same shadow and
 * drawn grey, and every change or click is reported through Notify.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace EVTARIX.obvoDex.EVM
{
    public partial class Registers : UserControl
    {
        /// <summary>
        /// Handlers receive a StatusObject that carries what happened, the register number and, for
        /// bit events, the bit position.
        /// </summary>
        public delegate void onNotify(StatusObject StatusObj);
        /// <summary>
        /// Raised directly by the setters and grid handlers, so a subscriber must be attached
        /// before SetRegValue, SetBitValue or a grid click runs; only the hover handlers wrap the
        /// call in a try block.
        /// </summary>
        public event onNotify Notify;//Event fired once a change event is triggered
        
        private const int    ColumnRegisterName = 0;//Column number of the register name
        /// <summary>
        /// Bit n sits in column ColumnBit0 - n, so bit 0 is column 9 and bit 7 (D7) is column 2;
        /// for example, bit 3 maps to column 6.
        /// </summary>
        private const int ColumnBit0        = 9;//Column number of the register bit 0 
        /// <summary>
        /// Holds the register value as two hex digits, or "-" until a value is first set or edited.
        /// </summary>
        private const int ColumnRegisterValue=10;//Column number of the register value
        /// <summary>
        /// The button text here doubles as the register's write-enable state: "W" means writable,
        /// "-" means not.
        /// </summary>
        private const int ColumnWriteButton  =11;//Column number of the write button to write a single register value 
        /// <summary>
        /// The button text here doubles as the register's read-enable state: "R" means readable,
        /// "-" means not.
        /// </summary>
        private const int ColumnReadButton   =12;//Column number of the read button to read back a single register value 


        /// <summary>
        /// One entry per possible byte address, indexed the same way as the grid rows; the
        /// constructor fills every slot so Bit[] lookups never meet a null entry.
        /// </summary>
        public RegStruct[] _RegStruct = new RegStruct[256];//  An array of regsiters   
        /// <summary>
        /// Used together with RowHeight to convert between a pixel height and a row count in sizeIt
        /// and SetHeight_InPixels.
        /// </summary>
        int    ColHeaderHeight = 23;//Column header height in pixels
        int    RowHeight =22;//Row height in pixels
        /// <summary>
        /// Number of rows the constructor sizes the control to show.
        /// </summary>
        int    NRows=28;//Default number of visible rows
        /// <summary>
        /// Filled by dataGridView1_CellBeginEdit so that CellEndEdit can restore the old text when
        /// the new entry is rejected.
        /// </summary>
        string PreviousRegValue;//Register value saved when an edit begins
        Color  ColorFore_Normal = SystemColors.ControlText;//Normal bit fore color
        Color  ColorBack_Normal = Color.White;//Normal bit background color
        /// <summary>
        /// Text color for a bit whose value from outside differs from the previous shadow value.
        /// </summary>
        Color ColorFore_ChangeFromOutside = Color.Red;//Bit fore color after a change from outside the grid
        /// <summary>
        /// Background for a bit whose grid-edited value differs from ShadowValue; it stays until a
        /// setter or a GetRegValue/GetBitvalue reset repaints the cell.
        /// </summary>
        Color  ColorBack_ChangeFromInside = Color.LightGray;//Bit background color after a change in the grid
        Color  ColorBack_WriteEnabledFalse = Color.LemonChiffon;// Register disabled color
        Color  ColorFore_Hover= System.Drawing.SystemColors.ControlText;// Bit mouse over color
        Color  ColorBack_Hover= System.Drawing.Color.Cyan;// Bit mouse over background color
        /// <summary>
        /// Colors saved by SetBitHighLight, indexed by bit position only, so the saved color for
        /// bit n is shared by every register.
        /// </summary>
        Color[] PreviousForeColor = new Color[]{SystemColors.ControlText,SystemColors.ControlText,SystemColors.ControlText,SystemColors.ControlText
                                               ,SystemColors.ControlText,SystemColors.ControlText,SystemColors.ControlText,SystemColors.ControlText};
        Color[] PreviousBackColor = new Color[]{SystemColors.Control,SystemColors.Control,SystemColors.Control,SystemColors.Control
                                               ,SystemColors.Control,SystemColors.Control,SystemColors.Control,SystemColors.Control};
        /// <summary>
        /// A single saved pair of selection colors, used only when the highlighted cell is
        /// selected.
        /// </summary>
        Color  SelectedSavedForeColor = SystemColors.ControlText;// Save selected color 
        Color  SelectedSavedBackColor = SystemColors.Control;// Save selected back color
        //==================================================================================
        // Set REgister Control The Desired Height in Rows
        //==================================================================================
        public void SeHeight_InRows(int NRows)
        {
            // The row count becomes the grid height through sizeIt; width is recalculated at the
            // same time.
            sizeIt(NRows);
        }
        //==================================================================================
        // Set REgister Control The Desired Height in Pixels
        //==================================================================================
        public void SetHeight_InPixels(int NPixels)
        {
            // Converts pixels to whole rows by dropping the header and border; for example, 640
            // pixels gives (640-23-1)/22 = 28 rows, and sizeIt then gives 23+28*22+1 = 640.
            sizeIt((NPixels-ColHeaderHeight-1)/RowHeight);
        }
        //==================================================================================
        // Set column widths to a medium ratio
        //==================================================================================
        public void setColumnWidthToMedium()
        {
            // The control's outer size is not recomputed here; a later SeHeight_InRows or
            // SetHeight_InPixels call resizes it to fit the new widths.
            int width = 20;
            D0.Width = width;
            D1.Width = width;
            D2.Width = width;
            D3.Width = width;
            D4.Width = width;
            D5.Width = width;
            D6.Width = width;
            D7.Width = width;

            RegAddress.Width = 30;
            Data.Width = 30;
            Read.Width = 25;
            Write.Width = 25;
        }
        //==================================================================================
        // Set column widths to a wide ratio
        //==================================================================================
        public void setColumnWidthToWide()
        {
            // As with the medium setting, the control only refits after the next height call,
            // which runs sizeIt.
            int width = 25;
            D0.Width = width;
            D1.Width = width;
            D2.Width = width;
            D3.Width = width;
            D4.Width = width;
            D5.Width = width;
            D6.Width = width;
            D7.Width = width;
            
            RegAddress.Width = 40;
            Data.Width = 30;
            Read.Width = 30;
            Write.Width = 30;
        }
        //==================================================================================
        // Set a group of rows to be hidden
        //==================================================================================
        public void RowsHide(byte start, byte end)
        {
            // The range is inclusive at both ends and an inverted range does nothing; since both
            // bounds are bytes, every index falls within the 256 rows.
            if (end < start) return;
            for (int i = start; i <= end; i++)
            {
                dataGridView1.Rows[i].Visible = false;
            }
        }
        //==================================================================================
        // Set a group of rows to be shown
        //==================================================================================
        public void RowsShow(byte start, byte end)
        {
            // Same inclusive byte range as RowsHide.
            if (end < start) return;
            for (int i = start; i <= end; i++)
            {
                dataGridView1.Rows[i].Visible = true;
            }
        }
        //==================================================================================
        // Get if a row is shown
        //==================================================================================
        public bool Get_isRowShown(byte RegAddress)
        {
            return dataGridView1.Rows[RegAddress].Visible;
        }
        //==================================================================================
        // Set a register value
        //==================================================================================
        public void SetRegValue(byte RegAddress, byte RegValue, Editor _Editor)
        {
            // Writes the value as two hex digits; for example, 165 is shown as "A5".
            dataGridView1.Rows[RegAddress].Cells[ColumnRegisterValue].Value = RegValue.ToString("X2");
            // Bit i goes to column ColumnBit0 - i, so the rightmost bit cell holds the least
            // significant bit.
            for (int i = 0; i <= 7; i++)
            {
              dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - i].Value = ((RegValue >> i) & 1).ToString();
              // The background marks write permission, which also clears any grey left by grid
              // edits.
              if(_RegStruct[RegAddress].Bit[i].WriteEnabled == true)
              {
               dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - i].Style.BackColor = ColorBack_Normal; 
               dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - i].Style.SelectionBackColor  = ColorBack_Normal;
              }
              else
              {
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - i].Style.BackColor = ColorBack_WriteEnabledFalse;
               dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - i].Style.SelectionBackColor  = ColorBack_WriteEnabledFalse;
              }
              // A bit that differs from the last value set is drawn red; for example, shadow 0x25
              // and new value 0xA5 turn only bit 7 red.
              if(((RegValue >> i) & 1) == ((_RegStruct[RegAddress].ShadowValue >> i) & 1))
              {
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - i].Style.ForeColor = ColorFore_Normal;
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - i].Style.SelectionForeColor = ColorFore_Normal;
              }
              else
              {
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - i].Style.ForeColor = ColorFore_ChangeFromOutside;
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - i].Style.SelectionForeColor = ColorFore_ChangeFromOutside;
              }
            }
            // The shadow is updated only after the comparison, so red marks the change from the
            // previous value set by SetRegValue or SetBitValue.
            _RegStruct[RegAddress].ShadowValue = RegValue;

            //Send a message to the software
            StatusObject _StatusObject = new StatusObject();
            // The caller's Editor value is cast straight to WhatHappened, so the two enums must
            // line up value for value.
            _StatusObject.State = (WhatHappened)_Editor;
            _StatusObject.RegisterNumber = RegAddress;
            Notify(_StatusObject);
        }
        //==================================================================================
        // Get a register value. If 'ResetColors' is set, the background colors of the
        // bits are first reset to their normal or write disabled colors.
        //==================================================================================
        public byte GetRegValue(byte RegAddress, bool ResetColors)
        {
            // The reset turns grey (grid-changed) bit backgrounds back to normal or to the
            // write-disabled color; red text is left alone.
            if (ResetColors == true)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (_RegStruct[RegAddress].Bit[i].WriteEnabled == true)
                    {
                        dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - i].Style.BackColor = ColorBack_Normal;
                        dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - i].Style.SelectionBackColor = ColorBack_Normal;
                    }
                    else
                    {
                        dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - i].Style.BackColor = ColorBack_WriteEnabledFalse;
                        dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - i].Style.SelectionBackColor = ColorBack_WriteEnabledFalse;
                    }
                }
            }
            // Any text that will not parse as hex, such as the initial "-", gives 0.
            try
            {
                return Byte.Parse(dataGridView1.Rows[RegAddress].Cells[ColumnRegisterValue].Value.ToString(), System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                return 0;
            }
        }
        //==================================================================================
        // Set Register Read Enabled Or Not
        //==================================================================================       
        public void SetRegReadEnabled(byte RegAddress, bool ReadEnabled)
        {
            // The read button text is the only record of read-enable for a register; per-bit read
            // flags are kept separately in _RegStruct.
            if (ReadEnabled == true)
                dataGridView1.Rows[RegAddress].Cells[ColumnReadButton].Value = "R";
            else
                dataGridView1.Rows[RegAddress].Cells[ColumnReadButton].Value = "-";
        }
        //==================================================================================
        // Get Register Read Enabled Or Not
        //==================================================================================  
        public bool GetRegReadEnabled(byte RegAddress)
        {
            // Compares the cell's object with the literal "R", so it matches the value placed by
            // SetRegReadEnabled or the constructor.
            if (dataGridView1.Rows[RegAddress].Cells[ColumnReadButton].Value == (object)"R")
                return true;
            else
                return false;
        }
        //==================================================================================
        // Set Register Write Enabled Or Not
        //==================================================================================       
        public void SetRegWriteEnabled(byte RegAddress, bool WriteEnabled)
        {
            // Register write-enable sets all eight bit flags at once and overwrites any per-bit
            // settings made earlier with SetBitWriteEnabled.
            if (WriteEnabled == true)
            {
                dataGridView1.Rows[RegAddress].Cells[ColumnWriteButton].Value = "W";
                for (int BitPosition = 0; BitPosition <= 7; BitPosition++)
                {
                    _RegStruct[RegAddress].Bit[BitPosition].WriteEnabled = true;
                    // Only BackColor is set here; SelectionBackColor keeps whatever an earlier
                    // setter gave it.
                    dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.BackColor = ColorBack_Normal;
                }
                dataGridView1.Rows[RegAddress].Cells[ColumnRegisterValue].Style.BackColor = ColorBack_Normal;
            }
            else
            {
                dataGridView1.Rows[RegAddress].Cells[ColumnWriteButton].Value = "-";
                for (int BitPosition = 0; BitPosition <= 7; BitPosition++)
                {
                    _RegStruct[RegAddress].Bit[BitPosition].WriteEnabled = false;
                    dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.BackColor = ColorBack_WriteEnabledFalse;
                }
                dataGridView1.Rows[RegAddress].Cells[ColumnRegisterValue].Style.BackColor = ColorBack_WriteEnabledFalse;
            }
        }
        //==================================================================================
        // Get Register Write Enabled Or Not
        //==================================================================================  
        public bool GetRegWriteEnabled(byte RegAddress)
        {
            // Compares the button cell's object with the literal "W", as GetRegReadEnabled does
            // with "R".
            if (dataGridView1.Rows[RegAddress].Cells[ColumnWriteButton].Value == (object)"W")
                return true;
            else
                return false;
        }
        //==================================================================================
        // Set a Bit Value
        //==================================================================================
        public void SetBitValue(byte RegAddress, byte BitPosition, byte BitValue, Editor _Editor)
        {
            // Only the lowest bit of BitValue is shown in the cell.
            dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Value = (BitValue & 1).ToString();
            int RegValue = 0;
            // The value cell is briefly set to "00" and rebuilt from all eight bit cells further
            // down.
            dataGridView1.Rows[RegAddress].Cells[ColumnRegisterValue].Value = RegValue.ToString("X2");
            String sval;
            int ShadowBitValue = 0;
            if (_RegStruct[RegAddress].Bit[BitPosition].WriteEnabled == true)
            {
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.BackColor = ColorBack_Normal;
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.SelectionBackColor = ColorBack_Normal;
            }
            else
            {
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.BackColor = ColorBack_WriteEnabledFalse;
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.SelectionBackColor = ColorBack_WriteEnabledFalse;
            }
            // Compares the new bit with the same bit of the shadow; a difference is shown with red
            // text, as in SetRegValue.
            ShadowBitValue = (_RegStruct[RegAddress].ShadowValue >> BitPosition) & 1;
            if (ShadowBitValue == BitValue)
            {
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.ForeColor = ColorFore_Normal;
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.SelectionForeColor = ColorFore_Normal;
            }
            else
            {
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.ForeColor = ColorFore_ChangeFromOutside;
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.SelectionForeColor = ColorFore_ChangeFromOutside;
            }
            // Rebuilds the byte from the bit cells, counting "-" (never set) as 0; for example,
            // bit cells 1,0,1 for bits 2,1,0 and "-" elsewhere give 0x05.
            for (int i = 0; i <= 7; i++)
            {
                sval = dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - i].Value.ToString();
                if (sval == "-") sval = "0";
                RegValue = RegValue + (int.Parse(sval) << i);
            }
            dataGridView1.Rows[RegAddress].Cells[ColumnRegisterValue].Value = RegValue.ToString("X2");
            // The rebuilt byte becomes the new shadow, so later comparisons use the full register
            // including this bit.
            _RegStruct[RegAddress].ShadowValue = (byte)RegValue;

            //Send a messagefor the software
            StatusObject _StatusObject = new StatusObject();
            _StatusObject.State = (WhatHappened)_Editor;
            _StatusObject.RegisterNumber = RegAddress;
            Notify(_StatusObject);
        }
        //==================================================================================
        // Get a Bit Value
        //==================================================================================
        public byte GetBitvalue(byte RegAddress, byte BitPosition)
        {
            // Reading a bit also resets its background, clearing the grey left by a grid edit.
            if (_RegStruct[RegAddress].Bit[BitPosition].WriteEnabled == true)
            {
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.BackColor = ColorBack_Normal;
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.SelectionBackColor = ColorBack_Normal;
            }
            else
            {
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.BackColor = ColorBack_WriteEnabledFalse;
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.SelectionBackColor = ColorBack_WriteEnabledFalse;
            }
            // Any text other than "1", including "-", reads as 0.
            if (dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Value.ToString() == "1")
                return 1;
            else
                return 0;
        }
        //==================================================================================
        // Set Bit Read Enabled Or Not
        //==================================================================================
        public void SetBitReadEnabled(byte RegAddress, byte BitPosition, bool ReadEnabled)
        {
            // Stored only in _RegStruct; the grid does not show per-bit read permission.
            _RegStruct[RegAddress].Bit[BitPosition].ReadEnabled = ReadEnabled;
        }
        //==================================================================================
        // Get Bit Read Enabled Or Not
        //==================================================================================       
        public bool GetBitReadEnabled(byte RegAddress, byte BitPosition, bool ReadEnabled)
        {
            // Returns the stored flag from SetBitReadEnabled.
            return _RegStruct[RegAddress].Bit[BitPosition].ReadEnabled;
        }
        //==================================================================================
        // Set Bit Write Enabled Or Not
        //==================================================================================
        public void SetBitWriteEnabled(byte RegAddress, byte BitPosition, bool WriteEnabled)
        {
            // The flag is checked by the bit-click and value-edit handlers, so a disabled bit
            // cannot be toggled and keeps its shown value when hex is typed.
            _RegStruct[RegAddress].Bit[BitPosition].WriteEnabled = WriteEnabled;
            if (WriteEnabled)
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.BackColor = ColorBack_Normal;
            else
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.BackColor = ColorBack_WriteEnabledFalse;
        }
        //==================================================================================
        // Get Bit Write Enabled Or Not
        //==================================================================================       
        public bool GetBitWriteEnabled(byte RegAddress, byte BitPosition, bool WriteEnabled)
        {
            // Returns the stored flag, not the cell color.
            return _RegStruct[RegAddress].Bit[BitPosition].WriteEnabled;
        }
        
        //==================================================================================
        // Set a Register Name
        //==================================================================================
        public void SetRegName(byte RegAddress, String RegName)
        {
            // Row index equals register address, so the address must be below the 256 rows the
            // constructor creates.
            dataGridView1.Rows[RegAddress].Cells[ColumnRegisterName].Value = RegName;
        }
        //==================================================================================
        // Get a Register Name
        //==================================================================================
        public String GetRegName(byte RegAddress)
        {
            // Reads the cell text set by SetRegName or the constructor's "Register n" default.
            return dataGridView1.Rows[RegAddress].Cells[ColumnRegisterName].Value.ToString();
        }
        //==================================================================================
        // Set a Register Description
        //==================================================================================
        public void SetRegDescription(byte RegAddress, String RegDescription)
        {
            // The description is kept only as the tooltip of the name cell.
            dataGridView1.Rows[RegAddress].Cells[ColumnRegisterName].ToolTipText = RegDescription;
        }
        //==================================================================================
        // Get a Register Description
        //==================================================================================
        public String GetRegDescription(byte RegAddress)
        {
            // Returns the name cell's tooltip, or whatever SetRegDescription last put there.
            return dataGridView1.Rows[RegAddress].Cells[ColumnRegisterName].ToolTipText;
        }
        //==================================================================================
        // Set Bit Bit Name
        //==================================================================================
        public void SetBitName(byte RegAddress, byte BitPosition, String BitName)
        {
            // The bit name is kept only as the tooltip of that bit's cell.
            dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].ToolTipText = BitName;
        }
        //==================================================================================
        // Get Bit Bit Name
        //==================================================================================
        public String GetBitName(byte RegAddress, byte BitPosition)
        {
            // Returns the bit cell's tooltip, which the constructor sets to empty.
            return dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].ToolTipText;
        }

        /// <summary>
        /// Highlighting on saves the cell's colors and paints the hover colors; off restores them.
        /// Saved colors are indexed by bit position only, so each "on" should be followed by its
        /// "off" on the same register before the same bit position is highlighted elsewhere.
        /// </summary>
        public void SetBitHighLight(byte RegAddress, byte BitPosition, bool YesOrNo)
        {
            if (YesOrNo == true)
            {
                PreviousForeColor[BitPosition] = dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.ForeColor;
                PreviousBackColor[BitPosition] = dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.BackColor;

                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.ForeColor = ColorFore_Hover;
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.BackColor = ColorBack_Hover;
                // A selected cell is drawn with its selection colors, so those are saved to the
                // single shared pair and swapped too.
                if (dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Selected == true)
                {
                    SelectedSavedForeColor = dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.SelectionForeColor;
                    SelectedSavedBackColor = dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.SelectionBackColor;
                    dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.SelectionForeColor = ColorFore_Hover;
                    dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.SelectionBackColor = ColorBack_Hover;
                }
            }
            else
            {
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.ForeColor = PreviousForeColor[BitPosition];
                dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.BackColor = PreviousBackColor[BitPosition];
                // The selection colors are put back only if they still hold the hover color, which
                // means this cell's "on" call replaced them.
                if (dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.SelectionBackColor == ColorBack_Hover)
                {
                    dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.SelectionForeColor = SelectedSavedForeColor;
                    dataGridView1.Rows[RegAddress].Cells[ColumnBit0 - BitPosition].Style.SelectionBackColor = SelectedSavedBackColor;
                }
            }
        }
        //==================================================================================
        // Class Constructor
        //==================================================================================
        public Registers()
        {
            // The designer's columns must exist before the widths, flags and rows below are
            // applied.
            InitializeComponent();
            // Fills all 256 slots so every address has Bit[] state before any setter or click
            // handler uses it.
            for (int i = 0; i < _RegStruct.Length; i++)
            {
                _RegStruct[i] = new RegStruct();
            }

            RegName.AutoSizeMode   = DataGridViewAutoSizeColumnMode.AllCells;
            RegAddress.Width = 25;
            int bitWidth = 15;
            D0.Width =bitWidth;
            D1.Width =bitWidth;
            D2.Width =bitWidth;
            D3.Width =bitWidth;
            D4.Width =bitWidth;
            D5.Width =bitWidth;
            D6.Width =bitWidth;
            D7.Width =bitWidth;
            Data.Width   = 25;
            Read.Width   = 25;
            Write.Width  = 25;

            // Only the hex value column can be edited by typing; bit cells are read-only and
            // change through CellContentClick toggles instead.
            RegName.ReadOnly = true;
            RegAddress.ReadOnly = true;
            D0.ReadOnly = true;
            D1.ReadOnly = true;
            D2.ReadOnly = true;
            D3.ReadOnly = true;
            D4.ReadOnly = true;
            D5.ReadOnly = true;
            D6.ReadOnly = true;
            D7.ReadOnly = true;
            Data.ReadOnly = false;
            Read.ReadOnly = true;
            Write.ReadOnly = true;


            RegName.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            RegAddress.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            D0.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            D1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            D2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            D3.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            D4.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            D5.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            D6.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            D7.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Data.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Write.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Read.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;


            // Sorting is turned off on every column so row order never changes and row index keeps
            // matching register address.
            RegName.SortMode = DataGridViewColumnSortMode.NotSortable;
            RegAddress.SortMode = DataGridViewColumnSortMode.NotSortable;
            D0.SortMode = DataGridViewColumnSortMode.NotSortable;
            D1.SortMode = DataGridViewColumnSortMode.NotSortable;
            D2.SortMode = DataGridViewColumnSortMode.NotSortable;
            D3.SortMode = DataGridViewColumnSortMode.NotSortable;
            D4.SortMode = DataGridViewColumnSortMode.NotSortable;
            D5.SortMode = DataGridViewColumnSortMode.NotSortable;
            D6.SortMode = DataGridViewColumnSortMode.NotSortable;
            D7.SortMode = DataGridViewColumnSortMode.NotSortable;
            Data.SortMode = DataGridViewColumnSortMode.NotSortable;
            Write.SortMode = DataGridViewColumnSortMode.NotSortable;
            Read.SortMode = DataGridViewColumnSortMode.NotSortable;

            RegName.DefaultCellStyle.BackColor = SystemColors.Control;
            RegAddress.DefaultCellStyle.BackColor = SystemColors.Control;
            for (int i = 0; i < _RegStruct.Length; i++)
            {
                // Each row starts with name "Register i", a two-digit hex address, "-" in all
                // eight bits and in the value, and the enabled texts "W" and "R".
                dataGridView1.Rows.Add("Register " + i.ToString(), i.ToString("X2"), "-", "-", "-", "-", "-", "-", "-", "-","-","W","R");
                // D7.Index+j covers the eight bit columns from bit 7 to bit 0 and clears their
                // tooltips.
                for (int j=0;j<8;j++)
                  dataGridView1.Rows[i].Cells[D7.Index+j].ToolTipText="";       
            }

            // Sizes the control for the default 28 rows.
            sizeIt(NRows);
        }
        //==================================================================================
        // Helper to set the width of the control given the column widths
        //==================================================================================
        void setWidth()
        {
            // Width is the sum of the name, address, eight bit, read and write column widths plus
            // 45, and the current height is kept.
            int W = RegName.Width + RegAddress.Width + D0.Width + D1.Width + D2.Width + D3.Width + D4.Width + D5.Width + D6.Width + D7.Width + Read.Width + Write.Width + 45;
            int H = this.Size.Height;
            dataGridView1.Size  = new Size(W , H);
            this.Size= new Size(W , H);
        }
        //==================================================================================
        // Helper to set the height in rows of the control given the column widths
        //==================================================================================
        void sizeIt(int NRows)
        {
            // Width sums the same columns as setWidth plus 47; height is header plus rows plus one
            // pixel, so 28 rows give 23+616+1 = 640.
            int W = RegName.Width + RegAddress.Width + D0.Width + D1.Width + D2.Width + D3.Width + D4.Width + D5.Width + D6.Width + D7.Width + Read.Width + Write.Width +47 ;
            int H = ColHeaderHeight + NRows*RowHeight+1;
            dataGridView1.Size  = new Size(W , H);
            this.Size= new Size(W , H);
        }


        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for header clicks, which are ignored.
            if(e.RowIndex >=0)
  {
            // A button only reports a click while its text shows it enabled; a "-" button is
            // silent.
            if(e.ColumnIndex == Write.Index && (string)dataGridView1.Rows[e.RowIndex].Cells[Write.Index].Value == "W")
            {
              StatusObject _StatusObject = new StatusObject();
              _StatusObject.State = WhatHappened.WriteButtonClicked;
              _StatusObject.BitPosition = 0;
              _StatusObject.RegisterNumber = (byte)e.RowIndex;
              Notify(_StatusObject);   
            }
            if(e.ColumnIndex == Read.Index && (string)dataGridView1.Rows[e.RowIndex].Cells[Read.Index].Value == "R")
            {
                StatusObject _StatusObject = new StatusObject();
                _StatusObject.State = WhatHappened.ReadButtonClicked;
                _StatusObject.BitPosition = 0;
                _StatusObject.RegisterNumber = (byte)e.RowIndex;
                Notify(_StatusObject);          
             }
            // A bit toggles only if it lies in the D7..D0 columns, its register shows "W" and its
            // own WriteEnabled flag is set; ColumnBit0 - column gives the bit position.
            if(e.ColumnIndex <=ColumnBit0 && e.ColumnIndex>=D7.Index && ((string)dataGridView1.Rows[e.RowIndex].Cells[Write.Index].Value).Contains("W")&&_RegStruct[e.RowIndex].Bit[ColumnBit0-e.ColumnIndex].WriteEnabled==true)
            {
              // On the first click of a never-set register, the click does not toggle: all
              // writable bits become "0" and the value becomes "00".
              if(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().Contains("-"))
              {
                  for(int i=0;i<=7;i++)
                  {
                    if (_RegStruct[e.RowIndex].Bit[i].WriteEnabled == true) dataGridView1.Rows[e.RowIndex].Cells[ColumnBit0 - i].Value = "0";
                  }
                  dataGridView1.Rows[e.RowIndex].Cells[ColumnRegisterValue].Value = (0).ToString("X2");
               }
              else
              {
              // Flips the clicked cell between "1" and "0".
              if(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().Contains("1"))
                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value="0";
              else if(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().Contains("0"))
                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value="1";

              int RegisterValue = 0;
              string sval;
              // Rebuilds the value from the bit cells; "-" left on non-writable bits fails
              // int.Parse and is skipped, so it counts as 0.
              for(int i=0;i<=7;i++)
              {
                sval =   dataGridView1.Rows[e.RowIndex].Cells[ColumnBit0 - i].Value.ToString();
                try
                {
                      RegisterValue = RegisterValue  + (int.Parse(sval) << i);
                }
                catch
                {
                }
              }
              dataGridView1.Rows[e.RowIndex].Cells[ColumnRegisterValue].Value = RegisterValue.ToString("X2");
                
              int BitValue;
              int ShadowBitValue;           
              // Compares the clicked bit with the shadow; for example, shadow 0x00 and a click
              // turning bit 2 on gives 0x04, so that cell goes grey.
              BitValue = (RegisterValue >> (ColumnBit0-e.ColumnIndex)) & 1;
              ShadowBitValue = (_RegStruct[e.RowIndex].ShadowValue >> (ColumnBit0-e.ColumnIndex)) & 1;
              // ShadowValue is not updated here, so grey marks a grid change the host has not yet
              // written back through a setter.
              if(BitValue == ShadowBitValue)
              {
                  dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = ColorBack_Normal;
                  dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.SelectionBackColor = ColorBack_Normal;
               }
              else
              {
                  dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = ColorBack_ChangeFromInside;
                  dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.SelectionBackColor = ColorBack_ChangeFromInside;
              }
              }
               // Two events go out in order: BitClicked with the bit position, then
               // RegisterValueEdited_ByGrid for the register. Both are also sent after the
               // first-click initialisation.
               StatusObject _StatusObject = new StatusObject();
               _StatusObject.State = WhatHappened.BitClicked;
               _StatusObject.BitPosition = (byte)(ColumnBit0-e.ColumnIndex);
               _StatusObject.RegisterNumber = (byte)e.RowIndex;
               Notify(_StatusObject);
               // A new StatusObject is created so the first event's object is left as the handler
               // received it.
               _StatusObject = new StatusObject();
               _StatusObject.State = WhatHappened.RegisterValueEdited_ByGrid;
               _StatusObject.RegisterNumber = (byte)e.RowIndex;
               Notify(_StatusObject);
            }
  }

        }

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only the value column is editable, so e.ColumnIndex here is the hex value column; a
            // register without "W" always gets its old text back.
            if ((string)dataGridView1.Rows[e.RowIndex].Cells[Write.Index].Value == "W")
            {
                try
                {
                    // The text must parse as hex within a byte; input such as "1FF", "G" or an
                    // empty cell throws and the old value is restored.
                    byte val = byte.Parse(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), System.Globalization.NumberStyles.HexNumber);
                    // Writable bits take the typed bits, while non-writable bits keep their shown
                    // value by forcing that bit of val; for example, typing FF with bit 7 locked
                    // at "0" stores 7F.
                    for (int i = 0; i <= 7; i++)
                    {
                        if (_RegStruct[e.RowIndex].Bit[i].WriteEnabled == true)
                         dataGridView1.Rows[e.RowIndex].Cells[ColumnBit0 - i].Value = ((val >> i) & 1).ToString();
                        else if (dataGridView1.Rows[e.RowIndex].Cells[ColumnBit0 - i].Value.ToString() == "1")
                         val |= (byte)(1 << i);
                        else
                         val &= (byte)~(1 << i);
                    }
                    // The cell is rewritten so the stored text is the adjusted two-digit value.
                    dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = val.ToString("X2");
                    StatusObject _StatusObject = new StatusObject();
                    _StatusObject.State = WhatHappened.RegisterValueEdited_ByGrid;
                    _StatusObject.BitPosition = 0;
                    _StatusObject.RegisterNumber = (byte)e.RowIndex;
                    Notify(_StatusObject);
                }
                catch
                {
                    dataGridView1.Rows[e.RowIndex].Cells[ColumnRegisterValue].Value = PreviousRegValue;
                }
            }
            else
            {
                dataGridView1.Rows[e.RowIndex].Cells[ColumnRegisterValue].Value = PreviousRegValue;
            }

            // After any outcome, the value cell is parsed again to repaint the bit backgrounds;
            // unreadable text counts as 0.
            int RegisterValue;
            try
            {
                RegisterValue = int.Parse(dataGridView1.Rows[e.RowIndex].Cells[ColumnRegisterValue].Value.ToString(), System.Globalization.NumberStyles.HexNumber);
            }
            catch { RegisterValue = 0; }
            for (int i = 0; i < 8; i++)
            {
                // Only writable bits are recolored: grey if they differ from ShadowValue, normal
                // if they match.
                if (_RegStruct[e.RowIndex].Bit[i].WriteEnabled == true)
                {
                    int BitValue = (RegisterValue >> i) & 1;
                    int ShadowBitValue = (_RegStruct[e.RowIndex].ShadowValue >> i) & 1;
                    if (ShadowBitValue == BitValue)
                    {
                        dataGridView1.Rows[e.RowIndex].Cells[ColumnBit0 - i].Style.BackColor = ColorBack_Normal;
                        dataGridView1.Rows[e.RowIndex].Cells[ColumnBit0 - i].Style.SelectionBackColor = ColorBack_Normal;
                    }
                    else
                    {
                        dataGridView1.Rows[e.RowIndex].Cells[ColumnBit0 - i].Style.BackColor = ColorBack_ChangeFromInside;
                        dataGridView1.Rows[e.RowIndex].Cells[ColumnBit0 - i].Style.SelectionBackColor = ColorBack_ChangeFromInside;
                    }
                }
            }
        }

        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Saves the text before editing starts so that rejected input can be undone in
            // CellEndEdit.
            if (e.ColumnIndex == ColumnRegisterValue)
                PreviousRegValue = dataGridView1.Rows[e.RowIndex].Cells[ColumnRegisterValue].Value.ToString();
        }

        private void dataGridView1_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Only bit cells in data rows raise hover events; header and other columns are
            // ignored.
            if (e.RowIndex >= 0 && e.ColumnIndex <= ColumnBit0 && e.ColumnIndex >= D7.Index)
            {
                StatusObject _StatusObject = new StatusObject();
                _StatusObject.State = WhatHappened.BitHovered;
                _StatusObject.BitPosition = (byte)(ColumnBit0 - e.ColumnIndex);
                _StatusObject.RegisterNumber = (byte)e.RowIndex;
                // Exceptions from subscribers, including the absence of any subscriber, are
                // swallowed so that mouse movement never fails.
                try
                {
                    Notify(_StatusObject);
                }
                catch
                {
                }
            }
        }


        private void dataGridView1_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Mirrors the enter handler with BitHoverEnd, so each bit hover event has a matching
            // end for the same register and bit.
            if (e.RowIndex >= 0 && e.ColumnIndex <= ColumnBit0 && e.ColumnIndex >= D7.Index)
            {
                StatusObject _StatusObject = new StatusObject();
                _StatusObject.State = WhatHappened.BitHoverEnd;
                _StatusObject.BitPosition = (byte)(ColumnBit0 - e.ColumnIndex);
                _StatusObject.RegisterNumber = (byte)e.RowIndex;
                // Exceptions are swallowed here in the same way as in the enter handler.
                try
                {
                    Notify(_StatusObject);
                }
                catch
                {
                }
            }
        }
    }
}
