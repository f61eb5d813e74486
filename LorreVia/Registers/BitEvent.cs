/*
 * Mouse event arguments that also carry the integers reg and bit, set by the constructors.
 */
namespace LorreVia.Registers
{
    using System.Windows.Forms;

    public class BitEvent : MouseEventArgs
    {
        public int bit;
        public int reg;

        /// <summary>
        /// Defaults to a single left click at (0, 0) with zero wheel delta.
        /// </summary>
        public BitEvent(int r, int b)
            : base(System.Windows.Forms.MouseButtons.Left, 1, 0, 0, 0)
        {
            this.reg = r;
            this.bit = b;
        }

        public BitEvent(int r, int b, MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
            this.reg = r;
            this.bit = b;
        }

        private BitEvent()
            : base(System.Windows.Forms.MouseButtons.Left, 1, 0, 0, 0)
        {
        }
    }
}
