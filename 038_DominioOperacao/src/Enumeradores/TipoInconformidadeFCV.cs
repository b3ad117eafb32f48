namespace Dominio.Operacao.Enumeradores
{
    /// <summary>
    /// Implicit values from 0 in declaration order; inserting a member renumbers those after it.
    /// </summary>
    public enum TipoInconformidadeFCV
    {
        Inativa,

        Original,

        Splitada,

        ComTerminalAnulado
    }
}
