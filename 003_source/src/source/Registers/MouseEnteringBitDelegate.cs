namespace LorreVia.Registers
{
    public delegate void MouseEnteringBitDelegate(object sender, BitEvent e);
}
