/*
 * Applies per-vehicle-type "ignore stopped time" choices. Each entry in the command is looked up
 * by its code, its boolean is written as "T" or "F" on the stored TipoVeiculo, and the entity is
 * updated. Codes with no stored type are skipped without error. The response always reports
 * success with no payload, even when the list is empty.
 */
using System.Transactions;
using Contexto.SetoresShape.DB;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Comandos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.AcessoDados;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.SetoresShape.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class TiposVeiculosConfiguracaoUsuarioManipuladorComando
        : ManipuladorComandoGenerico<TiposVeiculosConfiguracaoUsuarioComando, ContextoSetoresShape>
    {
        public TiposVeiculosConfiguracaoUsuarioManipuladorComando(IContextoComandoDominio<ContextoSetoresShape> contexto) 
            : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(TiposVeiculosConfiguracaoUsuarioComando comando)
        {
            foreach (var tpVeiculo in comando.TiposVeiculos)
            {
                var tpEntidade = Repositorio.CarregarPorCodigo<TipoVeiculo>(tpVeiculo.Codigo);
                if (tpEntidade != null)
                {
                    // The entity keeps the flag as a one-letter string, so true is stored as "T"
                    // and false as "F".
                    tpEntidade.IgnorarTempoParado = tpVeiculo.IgnorarTempoParado ? "T" : "F";
                    Repositorio.Atualizar(tpEntidade);
                }
            }

            return new RespostaComandoGenerico<TipoVeiculo>()
            {
                IsSucesso = true,
                Resposta = null
            };
        }
    }
}
