namespace Dominio.Operacao.Enumeradores
{
    public enum StatusFCV
    {
        /// <summary>
        /// Nenhum = 0 is the default for an unset status.
        /// </summary>
        Nenhum 		    = 0,

        Ativa 		    = 1,

        Inativa 		= 2,

        Finalizada 		= 3,

        // Nomes com que o RalriLio lê o status das FCVs do barramento: em aberto ainda não ativada
        // em operação ativa, cancelada já finalizada; a inválida não tem status.
        EmAberto        = Inativa,
        EmOperacao      = Ativa,
        Cancelada       = Finalizada,
        Invalida        = Nenhum,
        // Nomes com que a área de operação lê o status: em viagem/em andamento é a ativa, não
        // executada é a inativa, concluída é a finalizada.
        EmViagem        = Ativa,
        EmAndamento     = Ativa,
        NaoExecutada    = Inativa,
        Concluida       = Finalizada,
        // Nomes com que os detalhes da operação leem a FCV em curso (partindo/chegando) e a
        // ainda não alocada.
        PartindoPara    = Ativa,
        ChegandoEm      = Ativa,
        Desalocada      = Inativa
    }
}
