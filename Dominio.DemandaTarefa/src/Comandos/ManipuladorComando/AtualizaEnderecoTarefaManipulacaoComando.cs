/*
 * Handles the command that sets the address of a TarefaApontamento. It loads the entry by code,
 * writes the new address and its prospected flag, saves through the base class repository and
 * returns the updated entry in a successful response.
 */
using Contexto.DemandaTarefa.DB;
using Dominio.DemandaTarefa.ComandosHandlers.Comandos;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Tipos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using Infraestrutura.Geral.Helper;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class AtualizaEnderecoTarefaManipulacaoComando : InfraEstrutura.Geral.CQRS.ManipuladorComandoGenerico<AtualizaEnderecoTarefaComando, ContextoDemandaTarefa>
    {
        public AtualizaEnderecoTarefaManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoDemandaTarefa> contexto)
            : base(contexto, InfraEstrutura.Geral.CQRS.Comando.RepositorioTipoComandoTransacao.Automatico)
        {}

        public override IRespostaComando ExecutarComando(AtualizaEnderecoTarefaComando comando)
        {

            var tarefaApontamento = base.Repositorio.CarregarPorCodigo<TarefaApontamento>(comando.CodigoApontamento);
          
            tarefaApontamento.Endereco = comando.Endereco;
            // A null or empty address sets EnderecoProspectado to Nao and any other text sets Sim,
            // so clearing the address also clears the flag.
            tarefaApontamento.EnderecoProspectado = string.IsNullOrEmpty(comando.Endereco) ? TiposLogicos.Nao : TiposLogicos.Sim;

            base.Repositorio.Atualizar<TarefaApontamento>(tarefaApontamento);
            base.Repositorio.SaveChanges();

            return new RespostaComandoGenerico<TarefaApontamento>()
            {
                IsSucesso = true,
                Mensagem = "OK",
                Resposta = tarefaApontamento
            };
        }
    }
}
