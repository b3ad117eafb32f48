namespace Dominio.DemandaTarefa.Comandos
{
    using InfraEstrutura.Geral;

    /// <summary>
    /// Define o comando para a atualização do endereco de apontamento de tarefa foto
    /// </summary>
    public class AtualizaEnderecoTarefaFotoComando : Comando
    {
        /// <summary>
        /// Inicializa uma nova instância da classe
        /// </summary>
        /// <param name="codigo">código do apontamento</param>
        /// <param name="endereco">novo endereco</param>
        public AtualizaEnderecoTarefaFotoComando(int codigo, string endereco)
        {
            // The key of the task photo apontamento whose address is replaced by Endereco.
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

    /// <summary>
    /// Define o comando para a atualização do endereco de apontamento da demanda
    /// </summary>
    public class AtualizaEnderecoDemandaComando : Comando
    {
        /// <summary>
        /// Inicializa uma nova instância da classe
        /// </summary>
        /// <param name="codigoApontamento">código do apontamento</param>
        /// <param name="codigoDemanda">código da demanda</param>
        /// <param name="endereco">novo endereco</param>
        public AtualizaEnderecoDemandaComando(int codigoApontamento,int codigoDemanda ,string endereco)
        {
            // Carries the demand code together with the apontamento code, so the apontamento can
            // be matched within its demand.
            CodigoApontamento = codigoApontamento;
            Endereco = endereco;
            CodigoDemanda = codigoDemanda;
        }

        /// <summary>
        /// Obtém ou define o código do apontamento
        /// </summary>
        public int CodigoApontamento { get; set; }
        /// <summary>
        /// The code of the demand that owns the apontamento.
        /// </summary>
        public int CodigoDemanda { get; set; }


        /// <summary>
        /// Obtém ou define o novo endereço
        /// </summary>
        public string Endereco { get; set; }
    }

    /// <summary>
    /// Define o comando para a atualização do endereco de apontamento de tarefa
    /// </summary>
    public class AtualizaEnderecoTarefaComando : Comando
    {
        /// <summary>
        /// Inicializa uma nova instância da classe
        /// </summary>
        /// <param name="codigo">código do apontamento</param>
        /// <param name="endereco">novo endereco</param>
        public AtualizaEnderecoTarefaComando(int codigo, string endereco)
        {
            // The key of the task apontamento whose address is replaced by Endereco.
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
