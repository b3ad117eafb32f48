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

        ComTerminalAnulado,
        // Nomes com que o tempo real colore o botão da FCV pela integração: original é válida,
        // splitada tem dados desatualizados, com terminal anulado é a inconformidade de rota.
        Valida = Original,
        DadosDesatualizados = Splitada,
        DeRouteString = ComTerminalAnulado
    }
}
