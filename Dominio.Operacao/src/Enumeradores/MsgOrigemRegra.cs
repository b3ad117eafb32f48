namespace Dominio.Operacao.Enumeradores
{
    /// <summary>
    /// Origem da regra que gerou o alarme (VeiculoAlarme.RegraOrigem). Interno é a regra 25, que as
    /// contagens de alarmes da FCV deixam de fora.
    /// </summary>
    public enum MsgOrigemRegra
    {
        Interno = 25
    }
}
