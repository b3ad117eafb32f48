/*
 * Soft-deletes a manual-sector RD. If the SetorManual is not yet marked as deleted, the handler
 * flags its apontamentos, the SetorManual itself and its collected entries as deleted, and sets
 * any linked SetorRealizado back to not processed. It always returns success, even when the RD was
 * already deleted and nothing changed.
 */
using System.Collections.Generic;
using System.Linq;
using Contexto.RD.DB;
using Contexto.RD.Entidades;
using Contexto.RD.Tipos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Transactions;

namespace Dominio.EditorRD.Especificacao.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class ExcluirRDManipuladorComando :
        ManipuladorComandoGenerico<ExcluirRDComando, ContextoRD>
    {
        public ExcluirRDManipuladorComando(IContextoComandoDominio<ContextoRD> contexto) : base(contexto,
            RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(ExcluirRDComando comando)
        {
            var sm = Repositorio.CarregarPorCodigo<SetorManual>(comando.CodigoSetorManual);

            // Only an RD whose flag is still Nao is processed. An RD that is already deleted skips
            // this block and gets the same success response, so repeating the command changes
            // nothing.
            if (sm.Apagado == TiposLogicos.Nao)
            {
                List<SetorManualApontamento> apontamentos = Repositorio
                    .CarregarTodos<SetorManualApontamento>()
                    .AsQueryable()
                    .Where(s => s.CodigoSetorManual == sm.Codigo)
                    .ToList();

                foreach (var apontamento in apontamentos)
                {
                    apontamento.Apagado = TiposLogicos.Sim;
                }

                sm.Apagado = TiposLogicos.Sim;

                List<SetorManualColeta> cols = Repositorio.CarregarPorEspecificacoes(
                        EspecificacaoEditorRD.CarregarSetorManualColetaPorCodigoSetorManual(sm.Codigo))
                    .ToList();

                // Collected entries get the literal flag "T" instead of TiposLogicos.Sim, and each
                // one is passed to Atualizar separately.
                cols?.ForEach(x =>
                {
                    x.Apagado = "T";
                    Repositorio.Atualizar(x);
                });

                // If this manual RD points at a realized sector, that sector's Processado is set
                // back to Nao. The value stored is the enum's description text, not the enum
                // value.
                if (sm.CodigoSetorRealizado != null)
                {
                    var setorRealizado = Repositorio.CarregarPorCodigo<SetorRealizado>(sm.CodigoSetorRealizado.Value);
                    setorRealizado.Processado = ProcessadoFlagSetorRealizado.Nao.GetEnumDescription();
                    Repositorio.Atualizar(setorRealizado);
                }
                
            }

            return new RespostaComandoGenerico<string>
            {
                IsSucesso = true,
                Mensagem = "OK",
                Resposta = "RD excluída com sucesso!"
            };
        }
    }
}
