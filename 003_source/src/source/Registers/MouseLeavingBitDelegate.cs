namespace LorreVia.Registers
{
    public delegate void MouseLeavingBitDelegate(object sender, BitEvent e);
}
