namespace Dominio.Operacao.Permissoes.Enumeradores
{
    /// <summary>
    /// Explicit codes; 1005 to 1008 are not used here, so keep the existing values unchanged.
    /// </summary>
    public enum PermissoesOperacao
    {
        Alarmes = 1000,

        DetalhesFCV = 1001,

        InconformidadeTerminal = 1002,

        SinalizadorTerminal = 1003,

        VisualizarInformacoesTerminal = 1004,

        EditarFCV = 1009,

        // Nomes com que os detalhes da operação leem as permissões dos painéis do terminal e da
        // edição da FCV (inclusive a da previsão de horário).
        VisualizarSinalizadorTerminal = SinalizadorTerminal,
        VisualizarPainelSinalizaodrTerminal = SinalizadorTerminal,
        VisualizarInconformidadeTerminalLinha = InconformidadeTerminal,
        VisualizarPainelInconformidadeTerminal = InconformidadeTerminal,
        VisualizarEdicaoFCV = EditarFCV,
        GerenciarPrevisaoHorario = EditarFCV
    }
}
