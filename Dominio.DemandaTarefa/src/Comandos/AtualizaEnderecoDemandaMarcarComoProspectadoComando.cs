namespace Dominio.DemandaTarefa.Comandos
{
    using InfraEstrutura.Geral;
    using System.Collections.Generic;

    /// <summary>
    /// Define o comando para a atualização do indicador de endereco prospectado do apontamento tarefa
    /// </summary>
    public class MarcarEnderecoTarefaApontamentoFotoComoProspectado : Comando
    {
        /// <summary>
        /// Inicializa uma nova instância da classe
        /// </summary>
        /// <param name="codigos">códigos</param>
        public MarcarEnderecoTarefaApontamentoFotoComoProspectado(List<int> codigos)
        {
            // The photo entries of task apontamentos to re-evaluate. Each one is marked prospected
            // from its stored Endereco, not from a value in the command.
            CodigosApontamento = codigos;
        }

        /// <summary>
        /// Obtém ou define os códigos do apontamento
        /// </summary>
        public List<int> CodigosApontamento { get; set; }
    }

    /// <summary>
    /// Define o comando para a atualização do indicador de endereco prospectado do apontamento tarefa
    /// </summary>
    public class MarcarEnderecoTarefaApontamentoComoProspectado : Comando
    {
        /// <summary>
        /// Inicializa uma nova instância da classe
        /// </summary>
        /// <param name="codigos">códigos</param>
        public MarcarEnderecoTarefaApontamentoComoProspectado(List<int> codigos)
        {
            // The task apontamentos to re-evaluate. Each one is flagged prospected when its stored
            // Endereco is not empty.
            CodigosApontamento = codigos;
        }

        /// <summary>
        /// Obtém ou define os códigos do apontamento
        /// </summary>
        public List<int> CodigosApontamento { get; set; }
    }

    /// <summary>
    /// Define o comando para a atualização do indicador de endereco prospectado do apontamento demanda
    /// </summary>
    public class MarcarEnderecoDemandaApontamentoFotoComoProspectado : Comando
    {
        /// <summary>
        /// Inicializa uma nova instância da classe
        /// </summary>
        /// <param name="codigos">códigos</param>
        public MarcarEnderecoDemandaApontamentoFotoComoProspectado(List<int> codigos)
        {
            // The photo entries of demand apontamentos to re-evaluate. An empty Endereco clears
            // the prospected flag.
            CodigosApontamento = codigos;
        }

        /// <summary>
        /// Obtém ou define os códigos do apontamento
        /// </summary>
        public List<int> CodigosApontamento { get; set; }
    }

    /// <summary>
    /// Define o comando para a atualização do indicador de endereco prospectado do apontamento demanda
    /// </summary>
    public class MarcarEnderecoDemandaApontamentoComoProspectado : Comando
    {
        /// <summary>
        /// Inicializa uma nova instância da classe
        /// </summary>
        /// <param name="codigos">códigos</param>
        public MarcarEnderecoDemandaApontamentoComoProspectado(List<int> codigos)
        {
            // The demand apontamentos to re-evaluate. The flag is recomputed from each record's
            // current address.
            CodigosApontamento = codigos;
        }

        /// <summary>
        /// Obtém ou define os códigos do apontamento
        /// </summary>
        public List<int> CodigosApontamento { get; set; }
    }
}
