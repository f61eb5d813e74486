namespace LorreVia.Registers
{
    public delegate void BitColorChangedDelegate(object sender, BitEvent e);
}
