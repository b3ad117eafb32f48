using System.Collections.Generic;
using Contexto.ChatWeb.Enumeradores;

namespace Dominio.ChatWeb.ObjetoValor
{
    /// <summary>
    /// Settings for querying a vertical table: which table it is, which field identifies a record,
    /// and the codes that link records to the root entity.
    /// </summary>
    public class ConfiguracaoConsultaTabelaVertical
    {
        // campo referente ao codigo da tabela no config
        public int CodigoTabela {get; set; }
        // Nome do campo para utilizar para identificador do registro. exemplo: motorista, usuario, veiculo
        public string NomeCampoChave { get; set; }

        // dicionario para todos os codigos possiveis que vinculam com a entidade direto da raiz. exemplo: codigo do usuario, codigo do motorista, codigo do veiculo
        public Dictionary<int, int> CodigosChave = new Dictionary<int, int>();

        // dicionario de chave universal para podermos idnentificar a ultima mensagem recebida/enviada referenta a esta tabela. Essesa chave pode retornar uma conversa
        // ou ate mesmo um veiculo
        public Dictionary<int, int> CodigosRetorno { get; set; }

        /// <summary>
        /// Tabela de onde veio essa configuração
        /// </summary>
        public Contexto.ChatWeb.Entidades.TebelasConfiguracao.ConfiguracaoAppTabela ConfTabela { get; set; }

    }
}
