using System.Collections.Generic;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    /// <summary>
    /// Monta a consulta de relação das tabelas para retornar os campos de origem do campo especificado
    /// </summary>
    public class ConfiguracaoConsultaTabelaVertical
    {
        /// <summary>
        /// Código da Tabela
        /// </summary>
        public int CodigoTabela { get; set; }
        /// <summary>
        /// Nome do campo chave de busca
        /// </summary>
        public string NomeCampoChave { get; set; }
        /// <summary>
        /// Lista com os códigos
        /// </summary>
        public Dictionary< int , int > CodigosRetorno { get; set; }
        /// <summary>
        /// CodigosChave starts out empty. CodigosRetorno stays null until it is assigned.
        /// </summary>
        public Dictionary<int, int> CodigosChave = new Dictionary<int, int>();
    }
}
