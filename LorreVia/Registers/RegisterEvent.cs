/*
 * Event arguments carrying only the integer reg, set by the constructor.
 */
namespace LorreVia.Registers
{
    using System;

    public class RegisterEvent : EventArgs
    {
        public int reg;

        public RegisterEvent(int r)
        {
            this.reg = r;
        }

        private RegisterEvent()
        {
        }
    }
}
