namespace LorreVia.Registers
{
    public delegate void WriteRegisterDelegate(object sender, RegisterEvent e);
}
