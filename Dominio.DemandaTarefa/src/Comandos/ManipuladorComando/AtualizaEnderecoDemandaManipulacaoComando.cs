/*
 * Handles the command that records an address for a demand's apontamento. It loads the Demanda and
 * the DemandaApontamento by their codes and copies the address onto both where the rules allow.
 * Both updates go through the base class repository and are written by a single SaveChanges call,
 * so the demand keeps any address it already had, while the apontamento is always overwritten.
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
    public class AtualizaEnderecoDemandaManipulacaoComando : InfraEstrutura.Geral.CQRS.ManipuladorComandoGenerico<AtualizaEnderecoDemandaComando, ContextoDemandaTarefa>
    {
        public AtualizaEnderecoDemandaManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoDemandaTarefa> contexto)
            : base(contexto, InfraEstrutura.Geral.CQRS.Comando.RepositorioTipoComandoTransacao.Automatico)
        {}

        public override IRespostaComando ExecutarComando(AtualizaEnderecoDemandaComando comando)
        {
            var demanda = base.Repositorio.CarregarPorCodigo<Demanda>(comando.CodigoDemanda);
            var demandaApontamento = base.Repositorio.CarregarPorCodigo<DemandaApontamento>(comando.CodigoApontamento);

            // The demand's address is filled only when it is null or empty, so an address already
            // set on the demand is never replaced. The demand is marked for update only in that
            // case.
            if(string.IsNullOrEmpty(demanda.Endereco))
            {
                demanda.Endereco = comando.Endereco;
                base.Repositorio.Atualizar<Demanda>(demanda);
            }

            demandaApontamento.Endereco = comando.Endereco;
            // The flag follows the new value: a null or empty address sets Nao, and any other text
            // sets Sim.
            demandaApontamento.EnderecoProspectado = string.IsNullOrEmpty(comando.Endereco) ? TiposLogicos.Nao : TiposLogicos.Sim;

            base.Repositorio.Atualizar<DemandaApontamento>(demandaApontamento);
            // One save covers both the apontamento and, when it was changed, the demand.
            base.Repositorio.SaveChanges();

            return new RespostaComandoGenerico<DemandaApontamento>()
            {
                IsSucesso = true,
                Mensagem = "OK",
                Resposta = demandaApontamento
            };
        }
    }
}
