namespace Dominio.ChatWeb.Enumeradores
{
    /// <summary>
    /// Enumerador que contém todas as chaves das configurações
    /// </summary>
    public enum TabelasVerticaisConfiguracao
    {
        /// <summary>
        /// The Description carries the table name. The value 2 is explicit, not positional.
        /// </summary>
        [System.ComponentModel.Description("TB_MOTORISTAS_VERT")]
        Motorista = 2,
    }
}
