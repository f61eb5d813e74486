/*
 * Implements a Windows Forms user control that draws a grid of register bits. Each row has a name
 * label, a read button, a write button, one label per bit and an optional hex value label. Public
 * properties set the grid's shape, and most setters rebuild every child control through
 * build_control. The public methods read and write bit states and colors, raise events, and attach
 * other controls that mirror a bit's highlight. Bits can be mapped to cells of other Registers
 * instances, and hover, click, state and color changes are then repeated on those peers, with
 * reentrancy flags or change checks stopping echo loops. Mapping, attached controls and bit states
 * all assume the grid has already been built.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace LorreVia.Registers
{
   /// <summary>
   /// Handler signatures for the control's events; the bit events carry the cell's register and bit
   /// index, and the register events carry a register index.
   /// </summary>
   public delegate void MouseEnteringBitDelegate (object sender, BitEvent e);
   public delegate void MouseLeavingBitDelegate (object sender, BitEvent e);
   public delegate void BitChangedDelegate (object sender, BitEvent e);
   public delegate void BitClickedDelegate (object sender, BitEvent e);
   public delegate void BitColorChangedDelegate (object sender, BitEvent e);
   public delegate void ReadRegisterDelegate (object sender, RegisterEvent e);
   public delegate void WriteRegisterDelegate (object sender, RegisterEvent e);

   public partial class Registers : System.Windows.Forms.UserControl
   {
      /// <summary>
      /// Read once per instance by the field initializer below, so instances created while this is
      /// true start suspended and their constructor builds no grid until a ResumeLayout or
      /// PerformLayout call.
      /// </summary>
      public static bool InitialSuspendState = false;
      /// <summary>
      /// While true, build_control returns at once, so property setters only store values and the
      /// rebuild waits for ResumeLayout or PerformLayout.
      /// </summary>
      private bool suspend_layout = InitialSuspendState;

     /// <summary>
     /// Raised by this instance only after the same action has been repeated on any mapped peer
     /// controls.
     /// </summary>
     public event MouseEnteringBitDelegate MouseEnteringBit;
     public event MouseLeavingBitDelegate MouseLeavingBit;
     public event BitChangedDelegate BitChanged;
     public event ReadRegisterDelegate ReadRegister;
     public event WriteRegisterDelegate WriteRegister;
     public event BitClickedDelegate BitClicked;
     public event BitColorChangedDelegate BitColorChanged;

      /// <summary>
      /// Read only when build_control creates the cell labels, so changing it takes effect at the
      /// next rebuild.
      /// </summary>
      private bool bit_bold = false;
      private bool border_3D = false;
      private bool highlight_row_column = true;
      private int bits_per_register = 4;
      private int number_of_registers = 2;
      private bool enable_read_buttons = true;
      private bool enable_write_buttons = true;
      /// <summary>
      /// build_control trims this to RegCount entries or pads it with "reg" plus the index, so
      /// after a rebuild its length always equals the register count.
      /// </summary>
      private string[] reg_titles = {"reg0", "reg1"};
      /// <summary>
      /// Extra pixels added to each label's preferred width or height when AutoSize lays out the
      /// grid.
      /// </summary>
      private int horizontal_padding = 6;
      private int vertical_padding = 6;
      private bool display_reg_values = false;

      /// <summary>
      /// Cell labels indexed [register, bit]; each Tag holds a bit_tag with the cell's own
      /// coordinates and its attached controls.
      /// </summary>
      private Label[,] the_regs;
      private Label[] reg_names;
      /// <summary>
      /// Column header labels, one per bit, showing the bit index.
      /// </summary>
      private Label[] reg_bits;
      private Button[] write_reg;
      private Button[] read_reg;
      /// <summary>
      /// Null unless DisplayRegValues was true at the last rebuild; SetBitState checks for null
      /// before writing hex text here.
      /// </summary>
      private Label[] reg_values;

      /// <summary>
      /// The setter applies the new value only to the buttons that currently exist; a later rebuild
      /// creates new read buttons with the default Enabled state.
      /// </summary>
      public bool EnableReadButtons
      {
         get
         {
            return (enable_read_buttons);
         }
         set
         {
            enable_read_buttons = value;
            if (read_reg != null)
            {
               for (int i = 0; i < RegCount; i++)
               {
                  read_reg[i].Enabled = enable_read_buttons;
               }
            }
         }
      }

      /// <summary>
      /// Besides this flag, Bit_BackColorChanged turns each write button on or off, but only while
      /// this flag is true.
      /// </summary>
      public bool EnableWriteButtons
      {
         get
         {
            return (enable_write_buttons);
         }
         set
         {
            enable_write_buttons = value;
            if (write_reg != null)
            {
               for (int i = 0; i < RegCount; i++)
               {
                  write_reg[i].Enabled = enable_write_buttons;
               }
            }
         }
      }

      /// <summary>
      /// Checked on every mouse entry into a cell, so a change applies at once without a rebuild.
      /// </summary>
      public bool HighlightRowColumn
      {
         get
         {
            return (highlight_row_column);
         }
         set
         {
            highlight_row_column = value;
         }
      }

      public bool Bit_Bold
      {
         get
         {
            return (bit_bold);
         }
         set
         {
            bit_bold = value;
         }
      }

      /// <summary>
      /// Chooses Fixed3D over FixedSingle cell borders at the next rebuild; the setter does not
      /// rebuild.
      /// </summary>
      public bool Border_3D
      {
         get
         {
            return (border_3D);
         }
         set
         {
            border_3D = value;
         }
      }

      /// <summary>
      /// Each of the following shape setters rebuilds the whole grid unless layout is suspended,
      /// which resets every cell to "-", clears cell colors and drops all controls attached with
      /// AddControl.
      /// </summary>
      public int BitCount
      {
         get
         {
            return (bits_per_register);
         }
         set
         {
            bits_per_register = value;
            build_control();
         }
      }

      public int RegCount
      {
         get
         {
            return (number_of_registers);
         }
         set
         {
            number_of_registers = value;
            build_control();
         }
      }

      /// <summary>
      /// The array is stored as given and then trimmed or padded to RegCount by build_control.
      /// </summary>
      public string[] RegNames
      {
         get
         {
            return (reg_titles);
         }
         set
         {
            reg_titles = value;
            build_control();
         }
      }

      public int HorizontalPadding
      {
         get
         {
            return (horizontal_padding);
         }
         set
         {
            horizontal_padding = value;
            build_control();
         }
      }

      public int VerticalPadding
      {
         get
         {
            return (vertical_padding);
         }
         set
         {
            vertical_padding = value;
            build_control();
         }
      }

      /// <summary>
      /// Each text color is the RGB complement of its background, for example Magenta (255,0,255)
      /// gives (0,255,0) and Yellow (255,255,0) gives (0,0,255); the pairs are separate fields, so
      /// setting a background color later does not update its text color.
      /// </summary>
      private Color high_light = Color.Magenta;
      private Color high_light_fc = Color.FromArgb(255 - Color.Magenta.R,
                                   255 - Color.Magenta.G, 255 - Color.Magenta.B);
      private Color no_sync = Color.Yellow;
      private Color no_sync_fc = Color.FromArgb(255 - Color.Yellow.R,
                                255 - Color.Yellow.G, 255 - Color.Yellow.B);
      private Color no_sync_high_light = Color.Green;
      private Color no_sync_high_light_fc = Color.FromArgb(255 - Color.Green.R,
                                   255 - Color.Green.G, 255 - Color.Green.B);
      private Color write_required = Color.Red;
      private Color write_required_fc = Color.FromArgb(255 - Color.Red.R,
                                   255 - Color.Red.G, 255 - Color.Red.B);

      /// <summary>
      /// Bit colors are classified by comparing a cell's BackColor with these values, so two
      /// categories given the same color can no longer be told apart.
      /// </summary>
      public Color HighLight
      {
         get
         {
            return (high_light);
         }
         set
         {
            high_light = value;
         }
      }
      public Color HighLightText
      {
         get
         {
            return (high_light_fc);
         }
         set
         {
            high_light_fc = value;
         }
      }
      public Color NoSync
      {

         get
         {
            return (no_sync);
         }
         set
         {
            no_sync = value;
         }
      }
      public Color NoSyncText
      {

         get
         {
            return (no_sync_fc);
         }
         set
         {
            no_sync_fc = value;
         }
      }
      public Color NoSyncHighlight
      {

         get
         {
            return (no_sync_high_light);
         }
         set
         {
            no_sync_high_light = value;
         }
      }
      public Color NoSyncHighlightText
      {

         get
         {
            return (no_sync_high_light_fc);
         }
         set
         {
            no_sync_high_light_fc = value;
         }
      }
      public Color WriteRequired
      {

         get
         {
            return (write_required);
         }

         set
         {
            write_required = value;
         }
      }
      public Color WriteRequiredText
      {

         get
         {
            return (write_required_fc);
         }
         set
         {
            write_required_fc = value;
         }
      }

      /// <summary>
      /// When false at rebuild time no value labels are created and the control is narrower by
      /// their column.
      /// </summary>
      public bool DisplayRegValues
      {
         get
         {
            return (display_reg_values);
         }
         set
         {
            display_reg_values = value;
            build_control();
         }
      }

      /// <summary>
      /// Builds the default two-register, four-bit grid unless InitialSuspendState was true when
      /// the instance was created.
      /// </summary>
      public Registers()
      {
         build_control();

      }

      /// <summary>
      /// Each state is stored only as the cell label's text: Active "1", Inactive "0", NoCare "X",
      /// Unknown "-".
      /// </summary>
      public enum BitStates
      {
         Unknown,
         NoCare,
         Active,
         Inactive
      }

      /// <summary>
      /// Default, NoSync, HighLight and NoSyncHighLight name concrete color pairs; Synced and
      /// NoHighLight act as filters in TestBitColor and as one-axis changes in ModifyBitColor.
      /// </summary>
      public enum BitColor
      {
         Default,
         NoSync,
         HighLight,
         NoSyncHighLight,
         Synced,
         NoHighLight
      }

      /// <summary>
      /// Only ReadOnly is stored differently, by disabling the cell label; the other three types
      /// all enable it.
      /// </summary>
      public enum BitType
      {
         ReadWrite,
         ReadOnly,
         WriteOnly,
         ReadWriteSplit
      }

      /// <summary>
      /// Maps each local cell to a cell in one peer Registers instance; -1 in both maps marks a
      /// cell with no mapping. The arrays are sized by the local register and bit counts when the
      /// mapper is created.
      /// </summary>
      private class BitMapper
      {
         public Registers regs;
         public int[,] reg_map;
         public int[,] bit_map;

         public BitMapper(Registers the_regs, int num_regs, int num_bits)
         {
            regs = the_regs;
            reg_map = new int[num_regs, num_bits];
            bit_map = new int[num_regs, num_bits];
            for (int i = 0; i < num_regs; i++)
            {
               for (int j = 0; j < num_bits; j++)
               {
                  reg_map[i, j] = -1;
                  bit_map[i, j] = -1;
               }
            }
         }
      }

      /// <summary>
      /// One mapper per distinct peer instance, searched by reference in SynchronizeBits.
      /// </summary>
      private BitMapper[] bit_mapper;

      /// <summary>
      /// Original colors of an attached control, restored when the mouse leaves its bit.
      /// </summary>
      public class color_pair
      {
         public Color fore_color;
         public Color back_color;
      }

      /// <summary>
      /// ctrl and colors are parallel arrays of equal length, and both are null when nothing is
      /// attached.
      /// </summary>
      public class bit_tag
      {
         public int bit;
         public int reg;
         public Control[] ctrl;
         public color_pair[] colors;
      }

      #region SetSync
      /// <summary>
      /// Reuses the mapper for sync_regs if one exists, otherwise appends a new one by copying the
      /// array into one a slot longer, then records the one-way mapping. The mapping goes only from
      /// this control to the peer; for events to travel back, the peer needs its own
      /// SynchronizeBits call. Both indices must lie inside the grid as it was when the mapper was
      /// created.
      /// </summary>
      public void SynchronizeBits(int local_reg, int local_bit, Registers sync_regs, int sync_regs_reg, int sync_regs_bit)
      {
         int i = 0;

         if (bit_mapper == null)
         {
            bit_mapper = new BitMapper[1];
            bit_mapper[0] = new BitMapper(sync_regs, this.RegCount, this.BitCount);
         }
         else
         {
            while ((i < bit_mapper.Length) && (bit_mapper[i].regs != sync_regs))
            {
               i++;
            }
            if (i >= bit_mapper.Length)
            {
               BitMapper[] new_bit_mapper = new BitMapper[i + 1];
               for (int j = 0; j < i; j++)
               {
                  new_bit_mapper[j] = bit_mapper[j];
               }
               new_bit_mapper[i] = new BitMapper(sync_regs, this.RegCount, this.BitCount);
               bit_mapper = new_bit_mapper;
            }
         }

         this.bit_mapper[i].reg_map[local_reg, local_bit] = sync_regs_reg;
         this.bit_mapper[i].bit_map[local_reg, local_bit] = sync_regs_bit;
      }

      /// <summary>
      /// Needs a built grid and in-range indices, since the cell's Tag is used without checks.
      /// </summary>
      public void RemoveControl(int reg, int bit, Control ctrl)
      {
         if (ctrl == null) return;
         bit_tag t = (bit_tag)the_regs[reg, bit].Tag;
         if (t.ctrl != null)
         {
            // With one control attached, the lists are cleared only when it is the given control;
            // a different control leaves them untouched.
            if (t.ctrl.Length == 1)
            {
               if (t.ctrl[0] == ctrl)
               {
                  ctrl.Disposed -= new EventHandler(AttachedControl_Disposed);
                  t.ctrl = null;
                  t.colors = null;
               }
            }
            else if (Array.IndexOf(t.ctrl, ctrl) >= 0)
            {
               // Builds arrays one shorter and copies every entry except the first match: once a
               // match has been skipped, i lags j, so (i != j) keeps any later duplicate. For
               // example ctrl lists [A, B, A] with A removed gives [B, A].
               Control[] new_controls = new Control[t.ctrl.Length - 1];
               color_pair[] new_colors = new color_pair[t.ctrl.Length - 1];
               int i = 0;
               for (int j = 0; j < t.ctrl.Length; j++)
               {
                  if ((t.ctrl[j] != ctrl) || (i != j))
                  {
                     new_controls[i] = t.ctrl[j];
                     new_colors[i++] = t.colors[j];
                  }
                  else
                     ctrl.Disposed -= new EventHandler(AttachedControl_Disposed);
               }
               t.ctrl = new_controls;
               t.colors = new_colors;
            }
         }
      }

      /// <summary>
      /// Returns null for out-of-range indices or when no controls are attached; otherwise returns
      /// the stored array itself.
      /// </summary>
      public Control[] GetControls(int reg, int bit)
      {
         if ((reg >= 0) && (reg < RegCount) && (bit >= 0) && (bit < BitCount))
         {
            if (the_regs[reg, bit].Tag != null)
               return (((bit_tag)the_regs[reg, bit].Tag).ctrl);
         }
         return (null);
      }

      /// <summary>
      /// Appends the control to the cell's lists, growing both arrays by one, and saves its current
      /// colors so MouseLeaveBit can restore them. The same control may be added more than once.
      /// Needs a built grid and in-range indices.
      /// </summary>
      public void AddControl(int reg, int bit, Control ctrl)
      {
         if (ctrl == null) return;
         bit_tag t = (bit_tag)the_regs[reg, bit].Tag;
         if (t.ctrl == null)
         {
            t.ctrl = new Control[1];
            t.colors = new color_pair[1];
         }
         else
         {
            Control[] new_controls = new Control[t.ctrl.Length + 1];
            color_pair[] new_colors = new color_pair[t.ctrl.Length + 1];
            for (int j = 0; j < t.ctrl.Length; j++)
            {
               new_controls[j] = t.ctrl[j];
               new_colors[j] = t.colors[j];
            }
            t.ctrl = new_controls;
            t.colors = new_colors;
         }
         t.ctrl[t.ctrl.Length - 1] = ctrl;
         // Lets a disposed control remove itself from every bit it was attached to through
         // AttachedControl_Disposed.
         t.ctrl[t.ctrl.Length - 1].Disposed += new EventHandler(AttachedControl_Disposed);
         t.colors[t.ctrl.Length - 1] = new color_pair();
         // A CheckBox drawn as a button saves ButtonHighlight as its back color instead of its
         // current one; the test compares the exact type name, so subclasses of CheckBox take the
         // else branch.
         if (ctrl.GetType().ToString() == "System.Windows.Forms.CheckBox" &&
                       ((CheckBox)ctrl).Appearance == Appearance.Button)
            t.colors[t.ctrl.Length - 1].back_color = SystemColors.ButtonHighlight;
         else
            t.colors[t.ctrl.Length - 1].back_color = ctrl.BackColor;
         t.colors[t.ctrl.Length - 1].fore_color = ctrl.ForeColor;
      }
      #endregion SetSync

      #region UserControlEvents
      /// <summary>
      /// Scans every cell row by row and returns the first bit_tag whose list holds the control, or
      /// null if none does.
      /// </summary>
      private bit_tag FindAttachedControl(Control ctrl)
      {
         for (int i = 0; i < RegCount; i++)
         {
            for (int j = 0; j < BitCount; j++)
            {
               bit_tag bt = (bit_tag)the_regs[i, j].Tag;
               if (bt.ctrl != null)
               {
                  for (int k = 0; k < bt.ctrl.Length; k++)
                  {
                     if (bt.ctrl[k] == ctrl)
                        return (bt);
                  }
               }
            }
         }
         return (null);
      }

      /// <summary>
      /// Repeats the search after each removal because RemoveControl takes out one attachment at a
      /// time, so a control added to several bits, or twice to one bit, is removed from all of them
      /// before the loop ends.
      /// </summary>
      private void AttachedControl_Disposed(object sender, EventArgs e)
      {
         bit_tag t = FindAttachedControl((Control)sender);
         while (t != null)
         {
            for (int i = 0; i < t.ctrl.Length; i++)
            {
               if (t.ctrl[i] == sender)
               {
                  RemoveControl(t.reg, t.bit, (Control)sender);
                  break;
               }
            }
            t = FindAttachedControl((Control)sender);
         }
      }

      /// <summary>
      /// Set while the handler runs so that a peer mapped back to this control cannot re-enter it
      /// and loop forever.
      /// </summary>
      private bool active_mouse_entering_bit = false;
      /// <summary>
      /// Highlights the row name, the bit column header (only when HighlightRowColumn) and the
      /// value label (always when shown), then every enabled attached control. It then repeats the
      /// entry on each mapped peer cell and finally raises MouseEnteringBit.
      /// </summary>
      private void MouseEnterBit(object sender, System.EventArgs e)
      {
         if (active_mouse_entering_bit) return;
         active_mouse_entering_bit = true;
         bit_tag t = (bit_tag)((Label)sender).Tag;
         if (highlight_row_column)
         {
            reg_names[t.reg].BackColor = high_light;
            reg_names[t.reg].ForeColor = high_light_fc;
            reg_bits[t.bit].BackColor = high_light;
            reg_bits[t.bit].ForeColor = high_light_fc;
         }
         if (DisplayRegValues)
         {
            reg_values[t.reg].BackColor = high_light;
            reg_values[t.reg].ForeColor = high_light_fc;
         }
         // Refresh repaints at once, so the highlight shows even while the mapped peers are being
         // updated.
         reg_names[t.reg].Refresh();
         reg_bits[t.bit].Refresh();
         if (DisplayRegValues) reg_values[t.reg].Refresh();

         if (t.ctrl != null)
         {
            for (int i = 0; i < t.ctrl.Length; i++)
            {
               // Disabled attached controls are skipped both here and on leave, so their colors
               // stay as they were.
               if (t.ctrl[i].Enabled)
               {
                  t.ctrl[i].BackColor = high_light;
                  t.ctrl[i].ForeColor = high_light_fc;
               }
            }
         }

         // The peer's handler runs with its own reentrancy flag, and if it maps back to this cell,
         // this instance's flag makes that call return at once.
         if (bit_mapper != null)
         {
            for (int j = 0; j < bit_mapper.Length; j++)
            {
               if (this.bit_mapper[j].reg_map[t.reg, t.bit] != -1)
               {
                  int sync_reg = this.bit_mapper[j].reg_map[t.reg, t.bit];
                  int sync_bit = this.bit_mapper[j].bit_map[t.reg, t.bit];
                  Label sync_pos = this.bit_mapper[j].regs.the_regs[sync_reg, sync_bit];
                  this.bit_mapper[j].regs.MouseEnterBit(sync_pos, e);
               }
            }
         }

         if (MouseEnteringBit != null) MouseEnteringBit(this, new BitEvent(t.reg, t.bit));
         active_mouse_entering_bit = false;
      }

      private bool active_mouse_leaving_bit = false;
      /// <summary>
      /// Undoes MouseEnterBit by painting the name, header and value labels in the control's own
      /// colors. Unlike entry, it resets the name and header even when HighlightRowColumn is false.
      /// Enabled attached controls get the colors saved by AddControl.
      /// </summary>
      private void MouseLeaveBit(object sender, System.EventArgs e)
      {
         if (active_mouse_leaving_bit) return;
         active_mouse_leaving_bit = true;
         bit_tag t = (bit_tag)((Label)sender).Tag;
         reg_names[t.reg].BackColor = this.BackColor;
         reg_names[t.reg].ForeColor = this.ForeColor;
         reg_bits[t.bit].BackColor = this.BackColor;
         reg_bits[t.bit].ForeColor = this.ForeColor;
         if (DisplayRegValues)
         {
            reg_values[t.reg].BackColor = this.BackColor;
            reg_values[t.reg].ForeColor = this.ForeColor;
         }
         reg_names[t.reg].Refresh();
         reg_bits[t.bit].Refresh();
         if (DisplayRegValues) reg_values[t.reg].Refresh();

         if (t.ctrl != null)
         {
            for (int i = 0; i < t.ctrl.Length; i++)
            {
               if (t.ctrl[i].Enabled)
               {
                  t.ctrl[i].BackColor = t.colors[i].back_color;
                  t.ctrl[i].ForeColor = t.colors[i].fore_color;
               }
            }
         }

         if (bit_mapper != null)
         {
            for (int j = 0; j < bit_mapper.Length; j++)
            {
               if (this.bit_mapper[j].reg_map[t.reg, t.bit] != -1)
               {
                  int sync_reg = this.bit_mapper[j].reg_map[t.reg, t.bit];
                  int sync_bit = this.bit_mapper[j].bit_map[t.reg, t.bit];
                  Label sync_pos = this.bit_mapper[j].regs.the_regs[sync_reg, sync_bit];
                  this.bit_mapper[j].regs.MouseLeaveBit(sync_pos, e);
               }
            }
         }

         if (MouseLeavingBit != null) MouseLeavingBit(this, new BitEvent(t.reg, t.bit));
         active_mouse_leaving_bit = false;
      }

      private bool bit_being_clicked = false;
      /// <summary>
      /// Forwards the click to every mapped peer cell and then raises BitClicked with the mouse
      /// details; the cell's state is not changed here, so handlers decide what a click does.
      /// </summary>
      private void MouseClickBit(object sender, MouseEventArgs e)
      {
         if (bit_being_clicked) return;
         bit_being_clicked = true;
         int reg = ((bit_tag)((Label)sender).Tag).reg;
         int bit = ((bit_tag)((Label)sender).Tag).bit;

         if (bit_mapper != null)
         {
            for (int j = 0; j < bit_mapper.Length; j++)
            {
               if (bit_mapper[j].reg_map[reg, bit] != -1)
               {
                  int sync_reg = this.bit_mapper[j].reg_map[reg, bit];
                  int sync_bit = this.bit_mapper[j].bit_map[reg, bit];
                  Label sync_pos = bit_mapper[j].regs.the_regs[sync_reg, sync_bit];
                  bit_mapper[j].regs.MouseClickBit(sync_pos, e);
               }
            }
         }

         if (BitClicked != null) BitClicked(this, new BitEvent(reg, bit, e.Button, e.Clicks,
                                                       e.X, e.Y, e.Delta));
         bit_being_clicked = false;
      }

      private bool read_being_clicked = false;
      /// <summary>
      /// Each button's Tag holds its register index as a boxed int, set in build_control.
      /// </summary>
      private void MouseClickRead(object sender, MouseEventArgs e)
      {
         if (read_being_clicked) return;
         read_being_clicked = true;

         int reg = (int)((Button)sender).Tag;

         if (bit_mapper != null)
         {
            for (int j = 0; j < bit_mapper.Length; j++)
            {
               // Picks the peer register of the last bit in this row that has a mapping; rows
               // whose bits map into several peer registers trigger only that one.
               int sync_reg = -1;
               for (int i = 0; i < BitCount; i++)
               {
                  if (this.bit_mapper[j].reg_map[reg, i] != -1)
                     sync_reg = this.bit_mapper[j].reg_map[reg, i];
               }
               if (sync_reg != -1)
               {
                  Button b = bit_mapper[j].regs.read_reg[sync_reg];
                  bit_mapper[j].regs.MouseClickRead(b, e);
               }
            }
         }

         if (ReadRegister != null) ReadRegister(this, new RegisterEvent(reg));
         read_being_clicked = false;
      }

      private bool write_being_clicked = false;
      /// <summary>
      /// Mirrors MouseClickRead for the write button, then raises WriteRegister.
      /// </summary>
      private void MouseClickWrite(object sender, MouseEventArgs e)
      {
         if (write_being_clicked) return;
         write_being_clicked = true;

         int reg = (int)((Button)sender).Tag;

         if (bit_mapper != null)
         {
            for (int j = 0; j < bit_mapper.Length; j++)
            {
               int sync_reg = -1;
               for (int i = 0; i < BitCount; i++)
               {
                  if (this.bit_mapper[j].reg_map[reg, i] != -1)
                     sync_reg = this.bit_mapper[j].reg_map[reg, i];
               }
               if (sync_reg != -1)
               {
                  Button b = bit_mapper[j].regs.read_reg[sync_reg];
                  bit_mapper[j].regs.MouseClickWrite(b, e);
               }
            }
         }

         if (WriteRegister != null) WriteRegister(this, new RegisterEvent(reg));
         write_being_clicked = false;
      }

      /// <summary>
      /// Hovering a read or write button highlights only the background of the row name and value
      /// label, leaving their text color unchanged.
      /// </summary>
      private void MouseEnterReadWrite(object sender, System.EventArgs e)
      {
         int i = (int)((Button)sender).Tag;
         reg_names[i].BackColor = high_light;
         reg_names[i].Refresh();
         if (DisplayRegValues)
         {
            reg_values[i].BackColor = high_light;
            reg_values[i].Refresh();
         }
      }
      private void MouseLeaveReadWrite(object sender, System.EventArgs e)
      {
         int i = (int)((Button)sender).Tag;
         reg_names[i].BackColor = this.BackColor;
         reg_names[i].Refresh();
         if (DisplayRegValues)
         {
            reg_values[i].BackColor = this.BackColor;
            reg_values[i].Refresh();
         }
      }

      #endregion // UserControlEvents

      #region UserControlMethods
      /// <summary>
      /// Builds the value from the cell texts, setting bit i only where the text is "1"; "0", "X"
      /// and "-" all count as zero. For example texts (bit0..bit3) "1","X","1","0" give 1 + 4 = 5.
      /// Only the low 64 bits fit in the long.
      /// </summary>
      public long GetRegisterValue(int reg)
      {
         long val = 0;

         for (int i = 0; i < bits_per_register; i++)
         {
            if (the_regs[reg, i].Text == "1")
               val |= (1L << i);
         }
         return (val);
      }

      /// <summary>
      /// Bits above BitCount in the value are ignored. Each bit that actually changes goes through
      /// SetBitState, so it raises its own BitChanged, updates the hex label and propagates to
      /// peers.
      /// </summary>
      public void SetRegisterValue(int reg, long value)
      {
         for (int i = 0; i < bits_per_register; i++)
         {
            if (((1L << i) & value) == 0)
               SetBitState(reg, i, BitStates.Inactive);
            else
               SetBitState(reg, i, BitStates.Active);
         }
      }

      /// <summary>
      /// The requested type is not stored; only the cell's Enabled flag records it.
      /// </summary>
      public void SetBitType(int reg, int bit, BitType t)
      {
         switch (t)
         {
            case BitType.ReadOnly:
               the_regs[reg, bit].Enabled = false;
               break;
            case BitType.ReadWrite:
               the_regs[reg, bit].Enabled = true;
               break;
            case BitType.ReadWriteSplit:
               the_regs[reg, bit].Enabled = true;
               break;
            case BitType.WriteOnly:
               the_regs[reg, bit].Enabled = true;
               break;
         }
         return;
      }

      /// <summary>
      /// Can only report ReadOnly or ReadWrite, so a bit set to WriteOnly or ReadWriteSplit reads
      /// back as ReadWrite.
      /// </summary>
      public BitType GetBitType(int reg, int bit)
      {
         if (!the_regs[reg, bit].Enabled)
            return (BitType.ReadOnly);
         else
            return (BitType.ReadWrite);
      }

      /// <summary>
      /// Any text other than the four known symbols reads as Unknown.
      /// </summary>
      public BitStates GetBitState(int reg, int bit)
      {
         switch (the_regs[reg, bit].Text)
         {
            case "1":
               return (BitStates.Active);
            case "0":
               return (BitStates.Inactive);
            case "X":
               return (BitStates.NoCare);
            case "-":
               return (BitStates.Unknown);
            default:
               return (BitStates.Unknown);
         }
      }

      /// <summary>
      /// Indexes write_reg without a range check; the next Bit_BackColorChanged may switch the
      /// button again.
      /// </summary>
      public void EnableWriteButton(int reg)
      {
         write_reg[reg].Enabled = true;
      }

      public void DisableWriteButton(int reg)
      {
         write_reg[reg].Enabled = false;
      }

      /// <summary>
      /// Writes the symbol for the state into the cell and repaints it. Only when the text actually
      /// changed does it update the hex label, push the new state to each mapped peer and raise
      /// BitChanged. That change check is what ends echo between peers mapped to each other: the
      /// second visit finds the text already equal.
      /// </summary>
      public void SetBitState(int reg, int bit, BitStates state)
      {
         bool changed = false;
         switch (state)
         {
            case BitStates.Active:
               if (the_regs[reg, bit].Text != "1")
               {
                  the_regs[reg, bit].Text = "1";
                  changed = true;
               }
               break;
            case BitStates.Inactive:
               if (the_regs[reg, bit].Text != "0")
               {
                  the_regs[reg, bit].Text = "0";
                  changed = true;
               }
               break;
            case BitStates.NoCare:
               if (the_regs[reg, bit].Text != "X")
               {
                  the_regs[reg, bit].Text = "X";
                  changed = true;
               }
               break;
            case BitStates.Unknown:
               if (the_regs[reg, bit].Text != "-")
               {
                  the_regs[reg, bit].Text = "-";
                  changed = true;
               }
               break;
            default:
               if (the_regs[reg, bit].Text != "-")
               {
                  the_regs[reg, bit].Text = "-";
                  changed = true;
               }
               break;
         }
         the_regs[reg, bit].Refresh();
         if (changed)
         {
            if (reg_values != null)
            {
               string str;
               // One hex digit per group of four bits, rounded up: 5 bits give (5 + 3) / 4 = 2
               // digits.
               int num_vals = (bits_per_register + 3) / 4;
               for (int i = 0; i < num_vals; i++)
               {
                  // Bit j of the group adds 1 << j when Active; any state other than Active or
                  // Inactive adds 16, which pushes the sum above 15 so the digit shows "X".
                  int val = 0;
                  for (int j = 0; j < 4; j++)
                  {
                     if (i * 4 + j < bits_per_register)
                     {
                        if (GetBitState(reg, i * 4 + j) == BitStates.Active)
                           val += (1 << j);
                        else if (GetBitState(reg, i * 4 + j) != BitStates.Inactive)
                           val += (1 << 4);
                     }
                  }
                  if (val > 15) str = "X";
                  else str = val.ToString("X1");
                  // Group 0 is the least significant digit and replaces the text; later groups are
                  // prepended. For example bits 0..4 = 1,0,1,1,0 give group 0 = 1 + 4 + 8 = 13
                  // ("D") and group 1 = 0, so the label reads "0D".
                  if (i == 0)
                     reg_values[reg].Text = str;
                  else reg_values[reg].Text = str + reg_values[reg].Text;
               }
            }

            // The peer gets the state read back from this cell, so a default case stored as "-" is
            // passed on as Unknown.
            if (bit_mapper != null)
            {
               for (int j = 0; j < bit_mapper.Length; j++)
               {
                  if (this.bit_mapper[j].reg_map[reg, bit] != -1)
                  {
                     int sync_reg = this.bit_mapper[j].reg_map[reg, bit];
                     int sync_bit = this.bit_mapper[j].bit_map[reg, bit];
                     bit_mapper[j].regs.SetBitState(sync_reg, sync_bit, this.GetBitState(reg, bit));
                  }
               }
            }

            if (BitChanged != null) BitChanged(this, new BitEvent(reg, bit));
         }
      }

      /// <summary>
      /// Sets both cell colors for the requested category. Default, HighLight and NoSync have their
      /// own pairs; any other value, including Synced and NoHighLight, takes the NoSyncHighlight
      /// pair. Only a real change propagates to peers and raises BitColorChanged, which stops
      /// mutual echo.
      /// </summary>
      public void SetBitColor(int reg, int bit, BitColor c)
      {
         bool changed = false;
         if (c == BitColor.Default)
         {
            if (the_regs[reg, bit].BackColor != this.BackColor)
            {
               the_regs[reg, bit].BackColor = this.BackColor;
               changed = true;
            }
            if (the_regs[reg, bit].ForeColor != this.ForeColor)
            {
               the_regs[reg, bit].ForeColor = this.ForeColor;
               changed = true;
            }
         }
         else if (c == BitColor.HighLight)
         {
            if (the_regs[reg, bit].BackColor != high_light)
            {
               the_regs[reg, bit].BackColor = high_light;
               changed = true;
            }
            if (the_regs[reg, bit].ForeColor != high_light_fc)
            {
               the_regs[reg, bit].ForeColor = high_light_fc;
               changed = true;
            }
         }
         else if (c == BitColor.NoSync)
         {
            if (the_regs[reg, bit].BackColor != no_sync)
            {
               the_regs[reg, bit].BackColor = no_sync;
               changed = true;
            }
            if (the_regs[reg, bit].ForeColor != no_sync_fc)
            {
               the_regs[reg, bit].ForeColor = no_sync_fc;
               changed = true;
            }
         }
         else
         {
            if (the_regs[reg, bit].BackColor != no_sync_high_light)
            {
               the_regs[reg, bit].BackColor = no_sync_high_light;
               changed = true;
            }
            if (the_regs[reg, bit].ForeColor != no_sync_high_light_fc)
            {
               the_regs[reg, bit].ForeColor = no_sync_high_light_fc;
               changed = true;
            }
         }
         if (changed)
         {
            if (bit_mapper != null)
            {
               for (int j = 0; j < bit_mapper.Length; j++)
               {
                  if (this.bit_mapper[j].reg_map[reg, bit] != -1)
                  {
                     int sync_reg = this.bit_mapper[j].reg_map[reg, bit];
                     int sync_bit = this.bit_mapper[j].bit_map[reg, bit];
                     // The peer receives the category read back through GetBitColor, so any
                     // background not matching a known color arrives as Default.
                     bit_mapper[j].regs.SetBitColor(sync_reg, sync_bit, this.GetBitColor(reg, bit));
                  }
               }
            }

            if (BitColorChanged != null) BitColorChanged(this, new BitEvent(reg, bit));
         }
      }

      /// <summary>
      /// Answers by background only. HighLight matches both highlighted colors, NoSync both
      /// not-synced colors, and NoHighLight the two unhighlighted ones. The final case, reached for
      /// Synced, matches the two synced backgrounds (default or highlight).
      /// </summary>
      public bool TestBitColor(int reg, int bit, BitColor c)
      {
         if (c == BitColor.Default) return (the_regs[reg, bit].BackColor == this.BackColor);
         else if (c == BitColor.HighLight) return ((the_regs[reg, bit].BackColor == HighLight) ||
                                                   (the_regs[reg, bit].BackColor == this.NoSyncHighlight));
         else if (c == BitColor.NoHighLight) return ((the_regs[reg, bit].BackColor == this.BackColor) ||
                                                     (the_regs[reg, bit].BackColor == this.NoSync));
         else if (c == BitColor.NoSync) return ((the_regs[reg, bit].BackColor == this.NoSync) ||
                                                (the_regs[reg, bit].BackColor == this.NoSyncHighlight));
         else if (c == BitColor.NoSyncHighLight) return (the_regs[reg, bit].BackColor == this.NoSyncHighlight);
         else return ((the_regs[reg, bit].BackColor == this.BackColor) ||
                      (the_regs[reg, bit].BackColor == this.HighLight));
      }

      /// <summary>
      /// Changes one aspect of the bit's color while keeping the other: HighLight and NoHighLight
      /// toggle highlighting but keep the sync status, while NoSync and Synced toggle sync but keep
      /// the highlight. For example NoSync on a highlighted bit gives the NoSyncHighlight pair.
      /// Default and NoSyncHighLight set their pairs directly.
      /// </summary>
      public void ModifyBitColor(int reg, int bit, BitColor c)
      {
         bool changed = false;
         if (c == BitColor.Default)
         {
            if (the_regs[reg, bit].BackColor != this.BackColor)
            {
               the_regs[reg, bit].BackColor = this.BackColor;
               changed = true;
            }
            if (the_regs[reg, bit].ForeColor != this.ForeColor)
            {
               the_regs[reg, bit].ForeColor = this.ForeColor;
               changed = true;
            }
         }
         else if (c == BitColor.HighLight)
         {
            if (TestBitColor(reg, bit, BitColor.Synced))
            {
               if (the_regs[reg, bit].BackColor != high_light)
               {
                  the_regs[reg, bit].BackColor = high_light;
                  changed = true;
               }
               if (the_regs[reg, bit].ForeColor != high_light_fc)
               {
                  the_regs[reg, bit].ForeColor = high_light_fc;
                  changed = true;
               }
            }
            else
            {
               if (the_regs[reg, bit].BackColor != no_sync_high_light)
               {
                  the_regs[reg, bit].BackColor = no_sync_high_light;
                  changed = true;
               }
               if (the_regs[reg, bit].ForeColor != no_sync_high_light_fc)
               {
                  the_regs[reg, bit].ForeColor = no_sync_high_light_fc;
                  changed = true;
               }
            }
         }
         else if (c == BitColor.NoHighLight)
         {
            // A bit not yet in a NoSync color falls to the default pair, so removing the highlight
            // from a NoSyncHighlight bit also drops its not-synced look.
            if (TestBitColor(reg, bit, BitColor.NoSync))
            {
               if (the_regs[reg, bit].BackColor != no_sync)
               {
                  the_regs[reg, bit].BackColor = no_sync;
                  changed = true;
               }
               if (the_regs[reg, bit].ForeColor != no_sync_fc)
               {
                  the_regs[reg, bit].ForeColor = no_sync_fc;
                  changed = true;
               }
            }
            else
            {
               if (the_regs[reg, bit].BackColor != this.BackColor)
               {
                  the_regs[reg, bit].BackColor = this.BackColor;
                  changed = true;
               }
               if (the_regs[reg, bit].ForeColor != this.ForeColor)
               {
                  the_regs[reg, bit].ForeColor = this.ForeColor;
                  changed = true;
               }
            }
         }
         else if (c == BitColor.NoSync)
         {
            if (TestBitColor(reg, bit, BitColor.HighLight))
            {
               if (the_regs[reg, bit].BackColor != no_sync_high_light)
               {
                  the_regs[reg, bit].BackColor = no_sync_high_light;
                  changed = true;
               }
               if (the_regs[reg, bit].ForeColor != no_sync_high_light_fc)
               {
                  the_regs[reg, bit].ForeColor = no_sync_high_light_fc;
                  changed = true;
               }
            }
            else
            {
               if (the_regs[reg, bit].BackColor != no_sync)
               {
                  the_regs[reg, bit].BackColor = no_sync;
                  changed = true;
               }
               if (the_regs[reg, bit].ForeColor != no_sync_fc)
               {
                  the_regs[reg, bit].ForeColor = no_sync_fc;
                  changed = true;
               }
            }
         }
         else if (c == BitColor.NoSyncHighLight)
         {
            if (the_regs[reg, bit].BackColor != no_sync_high_light)
            {
               the_regs[reg, bit].BackColor = no_sync_high_light;
               changed = true;
            }
            if (the_regs[reg, bit].ForeColor != no_sync_high_light_fc)
            {
               the_regs[reg, bit].ForeColor = no_sync_high_light_fc;
               changed = true;
            }
         }
         else if (c == BitColor.Synced)
         {
            if (TestBitColor(reg, bit, BitColor.HighLight))
            {
               if (the_regs[reg, bit].BackColor != high_light)
               {
                  the_regs[reg, bit].BackColor = high_light;
                  changed = true;
               }
               if (the_regs[reg, bit].ForeColor != high_light_fc)
               {
                  the_regs[reg, bit].ForeColor = high_light_fc;
                  changed = true;
               }
            }
            else
            {
               if (the_regs[reg, bit].BackColor != this.BackColor)
               {
                  the_regs[reg, bit].BackColor = this.BackColor;
                  changed = true;
               }
               if (the_regs[reg, bit].ForeColor != this.ForeColor)
               {
                  the_regs[reg, bit].ForeColor = this.ForeColor;
                  changed = true;
               }
            }
         }
         // Propagation uses SetBitColor on peers with the resulting category, so peers copy the
         // final color rather than repeating the one-axis change.
         if (changed)
         {
            if (bit_mapper != null)
            {
               for (int j = 0; j < bit_mapper.Length; j++)
               {
                  if (this.bit_mapper[j].reg_map[reg, bit] != -1)
                  {
                     int sync_reg = this.bit_mapper[j].reg_map[reg, bit];
                     int sync_bit = this.bit_mapper[j].bit_map[reg, bit];
                     bit_mapper[j].regs.SetBitColor(sync_reg, sync_bit, this.GetBitColor(reg, bit));
                  }
               }
            }

            if (BitColorChanged != null) BitColorChanged(this, new BitEvent(reg, bit));
         }
     }
     
       /// <summary>
       /// Maps the background back to a category, checking NoSync first; any color not matched,
       /// including a custom one, reads as Default.
       /// </summary>
       public BitColor GetBitColor(int reg, int bit)
       {
          if (the_regs[reg, bit].BackColor == this.NoSync) return (BitColor.NoSync);
          else if (the_regs[reg, bit].BackColor == this.HighLight) return (BitColor.HighLight);
          else if (the_regs[reg, bit].BackColor == this.NoSyncHighlight) return (BitColor.NoSyncHighLight);
          else return (BitColor.Default);
       }
      #endregion UserControlMethods

      /// <summary>
      /// Discards and recreates every child control from the current settings, so all bit states
      /// return to "-", colors reset and attached controls are dropped. Layout has, from left to
      /// right, name labels, read buttons, write buttons, bit cells with bit 0 rightmost and
      /// optional value labels, all below a header row of bit indices. Sizes come from preferred
      /// sizes when AutoSize is on, otherwise from the current control size.
      /// </summary>
      private void build_control()
      {
         if (suspend_layout) return;
         base.SuspendLayout();
         // Keeps RegNames exactly RegCount long: extra titles are dropped and missing ones become
         // "reg2", "reg3" and so on.
         if (reg_titles.Length > number_of_registers)
         {
            string[] new_titles = new string[number_of_registers];
            for (int i = 0; i < number_of_registers; i++) new_titles[i] = reg_titles[i];
            reg_titles = new_titles;
         }
         if (reg_titles.Length < number_of_registers)
         {
            string[] new_titles = new string[number_of_registers];
            for (int i = 0; i < reg_titles.Length; i++)
               new_titles[i] = reg_titles[i];
            for (int i = reg_titles.Length; i < number_of_registers; i++)
               new_titles[i] = "reg" + i;
            reg_titles = new_titles;
         }

         // Old controls are unhooked before disposal so that disposed labels and buttons no longer
         // call back into this instance.
         if (reg_names != null)
            foreach (Control c in reg_names)
               if (c != null)
               {
                  this.Controls.Remove(c);
                  c.Dispose();
               }
         if (write_reg != null)
            foreach (Button b in write_reg)
               if (b != null)
               {
                  b.MouseClick -= new MouseEventHandler(MouseClickWrite);
                  b.MouseEnter -= new EventHandler(MouseEnterReadWrite);
                  b.MouseLeave -= new EventHandler(MouseLeaveReadWrite);
                  this.Controls.Remove(b);
                  b.Dispose();
               }
         if (read_reg != null)
            foreach (Button b in read_reg)
               if (b != null)
               {
                  b.MouseClick -= new MouseEventHandler(MouseClickRead);
                  b.MouseEnter -= new EventHandler(MouseEnterReadWrite);
                  b.MouseLeave -= new EventHandler(MouseLeaveReadWrite);
                  this.Controls.Remove(b);
                  b.Dispose();
               }
         if (the_regs != null)
            foreach (Label l in the_regs)
               if (l != null)
               {
                  l.MouseEnter -= new EventHandler(MouseEnterBit);
                  l.MouseLeave -= new EventHandler(MouseLeaveBit);
                  l.MouseClick -= new MouseEventHandler(MouseClickBit);
                  l.BackColorChanged -= new EventHandler(Bit_BackColorChanged);
                  // Disposes a cell's own font, such as the bold copy made when Bit_Bold is set,
                  // while the font shared with this control is left alone.
                  if (l.Font != this.Font) l.Font.Dispose();
                  this.Controls.Remove(l);
                  l.Dispose();
               }
         if (reg_bits != null)
            foreach (Control c in reg_bits)
               if (c != null)
               {
                  this.Controls.Remove(c);
                  c.Dispose();
               }
         if (reg_values != null)
            foreach (Control c in reg_values)
               if (c != null)
               {
                  this.Controls.Remove(c);
                  c.Dispose();
               }
         // Leaves reg_values null when values are hidden, which is what SetBitState tests before
         // writing hex text.
         if (!display_reg_values) reg_values = null;

         reg_names = new Label[number_of_registers];
         write_reg = new Button[number_of_registers];
         read_reg = new Button[number_of_registers];
         if (display_reg_values) reg_values = new Label[number_of_registers];
         for (int i = 0; i < number_of_registers; i++)
         {
            reg_names[i] = new Label();
            reg_names[i].Text = reg_titles[i];
            reg_names[i].TextAlign = ContentAlignment.MiddleRight;
            this.Controls.Add(reg_names[i]);
            write_reg[i] = new Button();
            write_reg[i].Text = "W";
            write_reg[i].TextAlign = ContentAlignment.MiddleCenter;
            write_reg[i].Tag = i;
            write_reg[i].MouseClick += new MouseEventHandler(MouseClickWrite);
            write_reg[i].MouseEnter += new EventHandler(MouseEnterReadWrite);
            write_reg[i].MouseLeave += new EventHandler(MouseLeaveReadWrite);
            // Write buttons always start disabled; Bit_BackColorChanged later enables one when its
            // row shows a not-synced bit.
            write_reg[i].Enabled = false;
            this.Controls.Add(write_reg[i]);
            read_reg[i] = new Button();
            read_reg[i].Text = "R";
            read_reg[i].TextAlign = ContentAlignment.MiddleCenter;
            read_reg[i].Tag = i;
            read_reg[i].MouseClick += new MouseEventHandler(MouseClickRead);
            read_reg[i].MouseEnter += new EventHandler(MouseEnterReadWrite);
            read_reg[i].MouseLeave += new EventHandler(MouseLeaveReadWrite);
            this.Controls.Add(read_reg[i]);
            if (display_reg_values)
            {
               reg_values[i] = new Label();
               reg_values[i].TextAlign = ContentAlignment.MiddleCenter;
               reg_values[i].Tag = i;
               this.Controls.Add(reg_values[i]);
            }
         }

         int button_height;
         int button_width;
         if (this.AutoSize)
         {
            button_height = write_reg[0].PreferredSize.Height;
            button_width = read_reg[0].PreferredSize.Height;
         }
         else
         {
            // Without AutoSize the height is split into RegCount rows plus a header row: 90 pixels
            // with 2 registers gives 30-pixel buttons.
            button_height = this.Size.Height / (number_of_registers + 1);
            button_width = button_height;
         }
         int names_width, names_height;
         if (this.AutoSize)
         {
            names_width = 0;
            names_height = 0;
            for (int i = 0; i < number_of_registers; i++)
            {
               if (names_width < reg_names[i].PreferredWidth + horizontal_padding)
                  names_width = reg_names[i].PreferredWidth + horizontal_padding;
               if (names_height < reg_names[i].PreferredHeight + vertical_padding)
                  names_height = reg_names[i].PreferredHeight + vertical_padding;
            }
         }
         else
         {
            // The name column takes whatever width is left after the two button columns and the
            // bits: 250 pixels wide with 4 bits and 30-pixel buttons leaves 250 - 30 * 6 = 70.
            names_width = this.Size.Width - (button_width * (bits_per_register + 2));
            names_height = button_width;
         }

         int reg_val_width = 0;
         if (display_reg_values)
         {
            // Measures the value column with one placeholder character per hex digit; the
            // 28-character string covers up to 112 bits.
            reg_values[0].Text = "DDDDDDDDDDDDDDDDDDDDDDDDDDDD".Substring(0, (bits_per_register + 3) / 4);
            if (reg_val_width < reg_values[0].PreferredWidth + horizontal_padding)
               reg_val_width = reg_values[0].PreferredWidth + horizontal_padding;
         }

         reg_bits = new Label[bits_per_register];
         for (int i = 0; i < bits_per_register; i++)
         {
            reg_bits[i] = new Label();
            reg_bits[i].Text = i.ToString();
            reg_bits[i].TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add(reg_bits[i]);
         }
         int bit_width, bit_height;
         if (this.AutoSize)
         {
            bit_width = 0;
            bit_height = 0;
            for (int i = 0; i < bits_per_register; i++)
            {
               if (bit_width < reg_bits[i].PreferredWidth + horizontal_padding)
                  bit_width = reg_bits[i].PreferredWidth + horizontal_padding;
               if (bit_height < reg_bits[i].PreferredHeight + vertical_padding)
                  bit_height = reg_bits[i].PreferredHeight + vertical_padding;
            }
         }
         else
         {
            bit_width = button_width;
            bit_height = button_width;
         }
         // Widens bit columns to at least their height so that cells are never narrower than tall.
         if (bit_width < bit_height) bit_width = bit_height;
         for (int i = 0; i < bits_per_register; i++)
         {
            reg_bits[i].Size = new Size(bit_width, bit_height);
            // Bits are placed right to left: with the bits starting at x = 100 and 20-pixel cells,
            // bit 3 sits at 100 and bit 0 at 160.
            int bit_x_pos = names_width + button_width + button_height;
            bit_x_pos += (bits_per_register - i - 1) * bit_width;
            reg_bits[i].Location = new Point(bit_x_pos, 0);
         }

         for (int i = 0; i < number_of_registers; i++)
         {
            // Name labels are right-aligned against the read buttons by placing each one at the
            // column width minus its preferred width.
            reg_names[i].Size = new Size(reg_names[i].PreferredWidth, names_height);
            reg_names[i].Location = new Point(
                                names_width - reg_names[i].PreferredWidth,
                                i * names_height + bit_height);
            read_reg[i].Size = new Size(button_width, names_height);
            read_reg[i].Location = new Point(
                                names_width,
                                i * names_height + bit_height);
            write_reg[i].Size = new Size(button_height, names_height);
            write_reg[i].Location = new Point(
                                names_width + button_width,
                                i * names_height + bit_height);

            if (display_reg_values)
            {
               reg_values[i].Size = new Size(reg_val_width, names_height);
               reg_values[i].Location = new Point(
                                  names_width + button_width + button_height + (bits_per_register * bit_width),
                                  i * names_height + bit_height);
               // Question marks fill the value label until the first SetBitState call that changes
               // a bit of that row.
               reg_values[i].Text = "????????????????????????????".Substring(0, (bits_per_register + 3) / 4);
            }
         }

         the_regs = new Label[number_of_registers, bits_per_register];
         for (int i = 0; i < number_of_registers; i++)
         {
            for (int j = 0; j < bits_per_register; j++)
            {
               the_regs[i, j] = new Label();
               the_regs[i, j].Text = "-";
               the_regs[i, j].TextAlign = ContentAlignment.MiddleCenter;
               if (bit_bold)
               {
                  the_regs[i, j].Font = new Font(the_regs[i, j].Font, FontStyle.Bold);
               }
               if (border_3D)
               {
                  the_regs[i, j].BorderStyle = BorderStyle.Fixed3D;
               }
               else
               {
                  the_regs[i, j].BorderStyle = BorderStyle.FixedSingle;
               }
               the_regs[i, j].Size = new Size(bit_width, names_height);
               int bit_x_pos = names_width + button_width + button_height;
               bit_x_pos += (bits_per_register - j - 1) * bit_width;
               the_regs[i, j].Location = new Point(bit_x_pos, i * names_height + bit_height);
               // A fresh bit_tag per cell means earlier AddControl attachments are not carried
               // over to the rebuilt grid.
               the_regs[i, j].Tag = new bit_tag();
               ((bit_tag)the_regs[i, j].Tag).reg = i;
               ((bit_tag)the_regs[i, j].Tag).bit = j;
               the_regs[i, j].MouseEnter += new EventHandler(MouseEnterBit);
               the_regs[i, j].MouseLeave += new EventHandler(MouseLeaveBit);
               the_regs[i, j].MouseClick += new MouseEventHandler(MouseClickBit);
               this.Controls.Add(the_regs[i, j]);
            }
         }
         if (this.AutoSize)
         {
            // AutoSize shrinks or grows the control to the sum of its columns and rows.
            this.Size = new Size(names_width + button_width + button_height +
                                 (bits_per_register * bit_width) + reg_val_width,
                                    number_of_registers * names_height + bit_height);
            this.Size = this.Size;
         }
         else this.Size = this.Size;

         // Color-change handlers are hooked only after every cell and button exists, because the
         // handler reads the whole row and its write button.
         for (int i = 0; i < number_of_registers; i++)
         {
            for (int j = 0; j < bits_per_register; j++)
            {
               the_regs[i, j].BackColorChanged += new EventHandler(Bit_BackColorChanged);
            }
         }
         base.ResumeLayout(true);
      }

      /// <summary>
      /// Enables the row's write button when any bit in it shows a not-synced color, except that an
      /// enabled cell still showing "-" keeps the button disabled. Nothing changes while
      /// EnableWriteButtons is false, and the button is set only when its state differs.
      /// </summary>
      private void Bit_BackColorChanged(object sender, EventArgs e)
      {
         bool any_no_sync = false;
         int reg = ((bit_tag)((Label)sender).Tag).reg;
         for (int i = 0; i < bits_per_register; i++)
            any_no_sync = any_no_sync || TestBitColor(reg, i, BitColor.NoSync);

         for (int i = 0; i < bits_per_register; i++)
         {
            if (the_regs[reg, i].Text == "-")
            {
               if (the_regs[reg, i].Enabled)
                  any_no_sync = false;
            }
         }
         if (enable_write_buttons && any_no_sync != write_reg[reg].Enabled)
            write_reg[reg].Enabled = any_no_sync;
      }

      private void Registers_Load(object sender, EventArgs e)
      {

      }

      /// <summary>
      /// Hides the base method so that the control's own flag is also set, which stops property
      /// setters from rebuilding until a resume.
      /// </summary>
      public void SuspendLayout()
      {
         suspend_layout = true;
         base.SuspendLayout();
      }
      /// <summary>
      /// Clears the flag and rebuilds once, applying all property changes made while suspended.
      /// </summary>
      public void ResumeLayout()
      {
         suspend_layout = false;
         build_control();
         base.ResumeLayout();
      }
      /// <summary>
      /// With performLayout false this clears the flag without rebuilding, so changes made while
      /// suspended appear only at the next setter call or resume.
      /// </summary>
      public void ResumeLayout(bool performLayout)
      {
         suspend_layout = false;
         if (performLayout) this.PerformLayout();
      }
      /// <summary>
      /// Forces a rebuild even while suspended and then restores the previous suspend flag, so a
      /// suspended control stays suspended.
      /// </summary>
      public void PerformLayout()
      {
         bool old = suspend_layout;
         suspend_layout = false;
         build_control();
         base.PerformLayout();
         suspend_layout = old;
      }
   }
}
