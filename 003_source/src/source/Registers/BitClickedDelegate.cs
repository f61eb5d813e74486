namespace LorreVia.Registers
{
    public delegate void BitClickedDelegate(object sender, BitEvent e);
}
