using System;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Tipos;
using Dominio.DemandaTarefa.Eventos;
using Dominio.DemandaTarefa.Workflow.Rotinas;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Transactions;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    /// <summary>
    /// Classe responsável para manipular a atualização do endereço
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class AtualizaEnderecoTarefaFotoManipulacaoComando : ManipuladorComandoGenerico<AtualizaEnderecoTarefaFotoComando, ContextoDemandaTarefa>
    {
        /// <summary>
        /// Construtor para a manipulação do comando de atualização do endereço da foto do apontamento da tarefa
        /// </summary>
        /// <param name="contexto">Contexto de comando do domínio</param>
        public AtualizaEnderecoTarefaFotoManipulacaoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.PrimeiroComandoManterTransacao, IsolationLevel.Serializable)
        {
        }

        /// <inheritdoc />
        public override IRespostaComando ExecutarComando(AtualizaEnderecoTarefaFotoComando comando)
        {
            // CodigoApontamento is used as the photo's own key; a missing photo leaves foto null
            // and the next line throws.
            var foto = Repositorio.CarregarPorCodigo<TarefaApontamentoFoto>(comando.CodigoApontamento);
            foto.Endereco = comando.Endereco;
            // The prospected flag follows the new address: empty or null gives Nao, anything else
            // Sim.
            foto.EnderecoProspectado = string.IsNullOrEmpty(comando.Endereco) ? TiposLogicos.Nao : TiposLogicos.Sim;

            Repositorio.Atualizar(foto);
            Repositorio.SaveChanges();
            
            return new RespostaComandoGenerico<TarefaApontamentoFoto>() { IsSucesso = true, Mensagem = "OK", Resposta = foto};

        }
    }
}
