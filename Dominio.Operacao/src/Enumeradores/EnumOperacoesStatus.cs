namespace Dominio.Operacao.Enumeradores
{
    /// <summary>
    /// Opções de status da FCV na tela; cada valor é o de StatusFCV que o filtro lê (Todas é
    /// Nenhum: nenhum status escolhido).
    /// </summary>
    public enum EnumOperacoesStatus
    {
        Todas = StatusFCV.Nenhum,

        AtivaSemRestricao = StatusFCV.Ativa,

        AtivaComInconformidade = StatusFCV.Inativa,

        Finalizada = StatusFCV.Finalizada
    }
}
