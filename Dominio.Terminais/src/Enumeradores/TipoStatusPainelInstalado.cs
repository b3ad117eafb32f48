namespace Dominio.Terminais.Enumeradores
{
    /// <summary>
    /// Status of a device on its panel, stored in DispositivosTerminal.Ativo; the values follow
    /// StatusDispositivoEdicao (0 Inativo, 1 Ativo, 2 Sem Comunicação while the panel has not yet
    /// confirmed the device).
    /// </summary>
    public enum TipoStatusPainelInstalado
    {
        Inativo = 0,
        Ativo = 1,
        Pendente = 2
    }
}
