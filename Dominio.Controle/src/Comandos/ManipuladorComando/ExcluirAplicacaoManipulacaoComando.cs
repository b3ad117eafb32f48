/*
 * Deletes an application configuration and all its dependent rows by physically removing them
 * through the repository. It loads the ConfiguracaoApp with its scripts, its tables with their
 * fields and its links with their fields. It then removes the deepest rows first, each parent
 * after its children, and the application last. The base is given
 * RepositorioTipoComandoTransacao.Nao, unlike the flag-based deletion handlers, which pass Sim.
 */
using System.Linq;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.CQRS;
using Dominio.Controle.ObjetoValor;
using Contexto.Controle.Entidades;
using InfraEstrutura.Geral;
using Contexto.Controle.Entidades.TebelasConfiguracao;
using Dominio.Controle.Especificacao;

namespace Dominio.Controle.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class ExcluirAplicacaoManipulacaoComando : ManipuladorComandoGenerico<ExcluirAplicacaoComando, Contexto.Controle.DB.ContextoControle>
    {
        public ExcluirAplicacaoManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<Contexto.Controle.DB.ContextoControle> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Nao)
        {   }

        public override IRespostaComando ExecutarComando(ExcluirAplicacaoComando comando)
        {
            // The three include expressions bring in the scripts, the table fields and the link
            // fields that the removal loops below walk through. FirstOrDefault keeps at most the
            // first match.
            var aplicacao = this.Repositorio.CarregarPorEspecificacoes<ConfiguracaoApp>(Controle.Especificacao.ControleEspecificacao.CarregarAplicacaoPorCodigo(comando.CodigoAplicacao),
                                                                                                                                       x => x.ConfiguracaoAppScript,
                                                                                                                                       w => w.ConfiguracaoAppTabela.Select(p => p.ConfiguracaoAppTabelaCampo),
                                                                                                                                       z => z.ConfiguracaoAppVinculacao.Select(y => y.ConfiguracaoAppVinculacaoCampo)).FirstOrDefault();

            // FirstOrDefault yields null when the specification matches nothing; then no removal
            // runs and the failure response carries a null Resposta.
            if (aplicacao == null)
                return new RespostaComandoGenerico<ConfiguracaoApp>() { IsSucesso = false, Resposta = aplicacao, Mensagem = "Aplicação não encontrada!" };

            if (aplicacao.ConfiguracaoAppScript.Count > 0)
            {
                // ToList copies each collection first, so each loop walks a snapshot even if
                // Remover changes the navigation collection during iteration.
                aplicacao.ConfiguracaoAppScript.ToList().ForEach(item =>
                {
                    this.Repositorio.Remover(item);
                });
            }

            if (aplicacao.ConfiguracaoAppTabela.Count > 0)
            {
                aplicacao.ConfiguracaoAppTabela.ToList().ForEach(item =>
                {
                    if (item.ConfiguracaoAppTabelaCampo.Count > 0)
                    {
                        // Fields are removed before their table, so a table is never removed while
                        // rows still hang under it; for example, a table with 3 fields makes 4
                        // Remover calls, the fields first.
                        item.ConfiguracaoAppTabelaCampo.ToList().ForEach(x =>
                        {
                            this.Repositorio.Remover(x);
                        });
                    }

                    this.Repositorio.Remover(item);
                });
            }

            if (aplicacao.ConfiguracaoAppVinculacao.Count > 0)
            {
                // Links follow the same order as tables: first the link's fields, then the link
                // itself.
                aplicacao.ConfiguracaoAppVinculacao.ToList().ForEach(item =>
                {
                    if (item.ConfiguracaoAppVinculacaoCampo.Count > 0)
                    {
                        item.ConfiguracaoAppVinculacaoCampo.ToList().ForEach(x =>
                        {
                            this.Repositorio.Remover(x);
                        });
                    }

                    this.Repositorio.Remover(item);
                });
            }

          
            // The application is removed only after every loaded child collection has been walked
            // and its rows removed.
            this.Repositorio.Remover(aplicacao);

            // The response returns the removed entity instance itself.
            return new RespostaComandoGenerico<ConfiguracaoApp>() { IsSucesso = true, Resposta = aplicacao, Mensagem = "Aplicação excluída com sucesso" };
        }
    }
}
