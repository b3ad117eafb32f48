/*
 * Marks an existing contestation as answered, writes a history row for the answer, then links
 * optional excerpt rows and file rows to that history. It returns the contestation together with
 * its sector and the user loaded from it. Every repository is built over the one injected context.
 * The history is saved before the excerpts and files because both child sets are keyed by its
 * Codigo.
 */
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using Contexto.Setores.Tipos;
using Dominio.Setores.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Transactions;

namespace Dominio.Setores.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public sealed class ResponderContestacaoManipulacaoComando : IManipuladorComando<ResponderContestacaoComando>, IDisposable
    {
        /// <summary>
        /// Shared by every repository the handler creates; Dispose disposes it, so the handler
        /// takes ownership of the injected context.
        /// </summary>
        private readonly IContextoComandoDominio<ContextoSetores> _contexto;
        /// <summary>
        /// Per-instance lock object: it serializes Executar calls on the same handler instance
        /// only, not across instances.
        /// </summary>
        private readonly object syncObj = new object();

        public ResponderContestacaoManipulacaoComando(IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(ResponderContestacaoComando comando)
        {
            lock (syncObj)
            {
                var repositorioContestacao = new RepositorioComandoDominio<Contestacao, ContextoSetores>(_contexto);
                var repositorioHistoricoContestacao = new RepositorioComandoDominio<ContestacaoHistorico, ContextoSetores>(_contexto);
                // The loaded contestation supplies CodigoSetor and CodigoUsuario for the loads at
                // the end.
                var contestacao = repositorioContestacao.CarregarPorCodigo(comando.CodigoContestacao);
                contestacao.StatusContestacao = StatusContestacao.Respondida;
                repositorioContestacao.Atualizar(contestacao);

                // Answer history rows set Operador to "T" and Responsavel to "F", the reverse of
                // the pair that SalvarContestacaoManipulacaoComando writes when a contestation is
                // saved.
                var historico = new ContestacaoHistorico
                {
                    CodigoContestacao = comando.CodigoContestacao,
                    CodigoUsuario = comando.CodigoUsuario,
                    DataCadastro = DateTime.Now,
                    Observacao = comando.Observacao,
                    Justificativa = comando.Justificativa,
                    Operador = "T",
                    Responsavel = "F",
                };
                repositorioHistoricoContestacao.Adicionar(historico);
                // Saved here, ahead of the child rows, because historico.Codigo is read right
                // after and both SalvarTrechos and SalvarArquivos link their rows to it.
                repositorioHistoricoContestacao.SaveChanges();

                // A null list skips the step; an empty list runs the loop and adds nothing.
                if (comando.Trechos != null)
                    SalvarTrechos(comando.Trechos, historico.Codigo);

                if (comando.Files != null)
                    SalvarArquivos(comando.Files, historico.Codigo, comando.Data);

                // Saves through the contestation repository after the child rows, following the
                // Atualizar call made above.
                repositorioContestacao.SaveChanges();

                var repositorioSetor = new RepositorioComandoDominio<Setor, ContextoSetores>(_contexto);
                var setor = repositorioSetor.CarregarPorCodigo(contestacao.CodigoSetor);

                var repositorioUsuario = new RepositorioComandoDominio<Usuario, ContextoSetores>(_contexto);
                var usuario = repositorioUsuario.CarregarPorCodigo(contestacao.CodigoUsuario);
                // The responsible user comes from the contestation's own CodigoUsuario, not from
                // the answering comando.CodigoUsuario.
                contestacao.Responsavel = usuario;

                // Failures in the loads or saves are not caught here, so they propagate to the
                // caller instead of producing an unsuccessful response.
                return new RespostaComando { Objeto = new Dominio.Setores.ObjetoValor.ContestacaoComando()
                {
                    Contestacao = contestacao,
                    Setor = setor
                }, Sucesso = true };
            }
        }

        /// <summary>
        /// Adds one attachment row per file string, each stamped with the command's Data rather
        /// than the server clock, and saves them in one call. A repeated name yields repeated rows.
        /// </summary>
        private void SalvarArquivos(System.Collections.Generic.List<string> files, int codigo, DateTime data)
        {
            var repositorioArquivos = new RepositorioComandoDominio<ContestacaoHistoricoAnexo, ContextoSetores>(_contexto);
            foreach (string file in files)
            {
                var historicoAnexo = new ContestacaoHistoricoAnexo
                {
                    CodigoHistorico = codigo,
                    Anexo = file,
                    DataHora = data,
                };
                repositorioArquivos.Adicionar(historicoAnexo);
            }
            repositorioArquivos.SaveChanges();
        }

        /// <summary>
        /// Copies each excerpt's Codigo, Descricao and Justificativa into a row linked to the
        /// history code, and saves all of them in one call.
        /// </summary>
        private void SalvarTrechos(System.Collections.Generic.List<TrechoContestacao> trechos, int codigo)
        {
            var repositorioHistoricoTrecho = new RepositorioComandoDominio<ContestacaoHistoricoTrecho, ContextoSetores>(_contexto);
            foreach (TrechoContestacao trecho in trechos)
            {
                var histoTrecho = new ContestacaoHistoricoTrecho
                {
                    CodigoHistorico = codigo,
                    CodigoTrecho = trecho.Codigo,
                    Observacao = trecho.Descricao,
                    Justificativa = trecho.Justificativa,
                };
                repositorioHistoricoTrecho.Adicionar(histoTrecho);
            }
            repositorioHistoricoTrecho.SaveChanges();
        }

        /// <summary>
        /// Disposes the shared context, so the handler cannot run commands afterwards.
        /// </summary>
        public void Dispose()
        {
            if(_contexto != null)
                _contexto.Dispose();
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }
    }
}
