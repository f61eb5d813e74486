namespace LorreVia.Registers
{
    public delegate void ReadRegisterDelegate(object sender, RegisterEvent e);
}
