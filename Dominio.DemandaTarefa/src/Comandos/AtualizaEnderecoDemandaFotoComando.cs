namespace Dominio.DemandaTarefa.Comandos
{
    using InfraEstrutura.Geral;

    /// <summary>
    /// Define o comando para a atualização do endereco de apontamento de demanda
    /// </summary>
    public class AtualizaEnderecoDemandaFotoComando : Comando
    {
        /// <summary>
        /// Inicializa uma nova instância da classe
        /// </summary>
        /// <param name="codigo">código do apontamento</param>
        /// <param name="endereco">novo endereco</param>
        public AtualizaEnderecoDemandaFotoComando(int codigo, string endereco)
        {
            // The code is the key of a DemandaApontamentoFoto record. Its handler marks the
            // address as prospected only when Endereco is not null or empty.
            CodigoApontamento = codigo;
            Endereco = endereco;
        }

        /// <summary>
        /// Obtém ou define o código do apontamento
        /// </summary>
        public int CodigoApontamento { get; set; }

        /// <summary>
        /// Obtém ou define o novo endereço
        /// </summary>
        public string Endereco { get; set; }
    }
}
