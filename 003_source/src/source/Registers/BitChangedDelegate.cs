namespace LorreVia.Registers
{
    public delegate void BitChangedDelegate(object sender, BitEvent e);
}
