/*
 * Opens or reopens a contestation for one sector and collection date, then writes a history row
 * and optional excerpt rows under it. Existing contestations for that sector and date are loaded
 * first and split by their Pacmans flag, so one date can hold one of each kind. If none of the
 * matching kind exists, a new one is created. If one of that kind is pending a response, it is
 * reused. Otherwise the command is refused. Both accepted paths end in SalvarHistoricoETrechos,
 * which needs the contestation's Codigo.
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
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

namespace Dominio.Setores.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public sealed class SalvarContestacaoManipulacaoComando : IManipuladorComando<SalvarContestacaoComando>, IDisposable
    {
        private readonly IContextoComandoDominio<ContextoSetores> _contexto;
        private readonly object syncObj = new object();

        public SalvarContestacaoManipulacaoComando(IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(SalvarContestacaoComando comando)
        {
            lock (syncObj)
            {
                var repositorioContestacao = new RepositorioComandoDominio<Contestacao, ContextoSetores>(_contexto);

                // Maps the command's boolean to the TiposLogicos value the entity stores, so it
                // can be compared with x.Pacmans.
                TiposLogicos contestacaoPorPacman = comando.Pacmans ? TiposLogicos.Verdadeiro : TiposLogicos.Falso;

                var contestacoes = repositorioContestacao.CarregarPorEspecificacoes(
                    SetoresEspecificacao.CarregarContestacaoPorDataECodigoSetor(comando.CodigoSetor, comando.DataColeta))
                    .AsQueryable();

                // Only the same Pacmans kind counts here. With a false flag, for example, an
                // existing true-flag contestation for that date does not block creating a new one.
                if (!contestacoes.Any(x => x.Pacmans == contestacaoPorPacman))
                {
                    var novaContestacao = new Contestacao
                    {
                        CodigoSetor = comando.CodigoSetor,
                        DataCadastro = DateTime.Now,
                        DataColeta = comando.DataColeta,
                        StatusContestacao = comando.Status,
                        CodigoUsuario = comando.CodigoUsuario,
                        Pacmans = contestacaoPorPacman,
                    };

                    repositorioContestacao.Adicionar(novaContestacao);
                    // Saved before the history so that novaContestacao.Codigo can be used as the
                    // history's CodigoContestacao.
                    repositorioContestacao.SaveChanges();

                    return SalvarHistoricoETrechos(comando, novaContestacao);
                }
                else
                {
                    // SingleOrDefault throws if more than one pending contestation of this kind
                    // exists. With none, contestacao is null and the refusal below is returned.
                    var contestacao = contestacoes.SingleOrDefault(
                        x => x.StatusContestacao == StatusContestacao.RespostaPendente && x.Pacmans == contestacaoPorPacman);

                    if(contestacao != null)
                    {
                        // Reopening overwrites only the status and the user with the command's
                        // values; DataCadastro and DataColeta keep their stored values.
                        contestacao.StatusContestacao = comando.Status;
                        contestacao.CodigoUsuario = comando.CodigoUsuario;
                        repositorioContestacao.Atualizar(contestacao);

                        return SalvarHistoricoETrechos(comando, contestacao);
                    }
                    else
                    {
                        // Reached when contestations of this kind exist but none is
                        // RespostaPendente, for example when the only one is already Respondida.
                        return new RespostaComando()
                        {
                            MensagemErro = "Já existe contestação para o setor nesta data.",
                            Sucesso = false
                        };
                    }
                }
            }
        }

        private RespostaComando SalvarHistoricoETrechos(SalvarContestacaoComando comando, Contestacao contestacao)
        {
            // An empty or null observation is replaced by the status description. The value is
            // written back into the command object itself.
            if (string.IsNullOrEmpty(comando.Observacao))
                comando.Observacao = comando.Status.Descricao();

            int codigoHistorico = SalvarHistorico(contestacao.Codigo,
                comando.CodigoUsuario, comando.Observacao);

            // Excerpts are saved only when the list is non-null and non-empty.
            if (comando.Trechos != null && comando.Trechos.Any())
                SalvarTrechos(comando.Trechos, contestacao.Codigo, codigoHistorico);

            var repositorioSetor = new RepositorioComandoDominio<Setor, ContextoSetores>(_contexto);
            var setor = repositorioSetor.CarregarPorCodigo(contestacao.CodigoSetor);

            var repositorioUsuario = new RepositorioComandoDominio<Usuario, ContextoSetores>(_contexto);
            // On both paths this equals contestacao.CodigoUsuario, because each path sets that
            // field from the command.
            var usuario = repositorioUsuario.CarregarPorCodigo(comando.CodigoUsuario);
            contestacao.Responsavel = usuario;

            // The response carries the new history code alongside the contestation and its sector.
            return new RespostaComando { Objeto = new ContestacaoComandoResposta()
            {
                Contestacao = contestacao,
                Setor = setor,
                CodigoContestacaoHistorico = codigoHistorico
            }, Sucesso = true };
        }

        /// <summary>
        /// Writes one history row stamped with the server clock and returns its Codigo. The Codigo
        /// is read after SaveChanges, and the excerpt links use it.
        /// </summary>
        private int SalvarHistorico(int codigo, int codigoUsuario, string observacao)
        {
            var repositorioHistorico = new RepositorioComandoDominio<ContestacaoHistorico, ContextoSetores>(_contexto);
            var historico = new ContestacaoHistorico
            {
                CodigoContestacao = codigo,
                CodigoUsuario = codigoUsuario,
                DataCadastro = DateTime.Now,
                Observacao = observacao,
                Responsavel = "T",
                Operador = "F",
            };
            repositorioHistorico.Adicionar(historico);
            repositorioHistorico.SaveChanges();

            return historico.Codigo;
        }

        /// <summary>
        /// Works in two passes. First, each Pacman becomes a ContestacaoTrecho on the contestation
        /// with Aprovado "F", and all are saved together. Then each saved excerpt gets a history
        /// link row pointing at its Codigo. For example, three Pacman entries give three excerpt
        /// rows and three link rows.
        /// </summary>
        private void SalvarTrechos(List<Pacman> trechos, int codigo, int codigoHistorico)
        {
            var listaContestacaoTrecho = new List<ContestacaoTrecho>();

            var repositorio = new RepositorioComandoDominio<ContestacaoTrecho, ContextoSetores>(_contexto);
            foreach (Pacman pacman in trechos)
            {
                var trecho = new ContestacaoTrecho
                {
                    CodigoContestacao = codigo,
                    CodigoTrecho = pacman.CodigoTrecho,
                    Sequencia = pacman.Sequencia,
                    Latitude = pacman.Latitude,
                    Longitude = pacman.Longitude,
                    Endereco = pacman.Rua,
                    Aprovado = "F"
                };

                listaContestacaoTrecho.Add(trecho);
                repositorio.Adicionar(trecho);
            }
            // Must run before the link loop below, which reads item.Codigo from these saved rows.
            repositorio.SaveChanges();

            var repositorioHistTrecho = new RepositorioComandoDominio<ContestacaoHistoricoTrecho, ContextoSetores>(_contexto);
            listaContestacaoTrecho.ForEach(item =>
            {
                // Link rows carry an empty observation; only the history code and excerpt code tie
                // them together.
                var contestacaoHistTrecho = new ContestacaoHistoricoTrecho
                {
                    CodigoHistorico = codigoHistorico,
                    CodigoTrecho = item.Codigo,
                    Observacao = string.Empty
                };
                repositorioHistTrecho.Adicionar(contestacaoHistTrecho);
            });
            repositorioHistTrecho.SaveChanges();
        }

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
