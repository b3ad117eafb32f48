/*
 * Finalizes the contestations of a set of sectors for one collection date, creating any that are
 * missing, and returns each one with its sector and responsible user. The handler first reads the
 * company configuration to decide whether it works on Pacman or non-Pacman contestations. Then,
 * for each sector code, it loads the matching contestation, marks it Finalizada under the acting
 * user and appends a history entry through SalvarHistorico. All repositories are built over the
 * one injected context, and a single SaveChanges after the loop persists the changes.
 * BeginTransaction and Dispose act on that same context.
 */
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using System;
using System.Transactions;
using System.Linq;
using Contexto.Setores.Tipos;
using Dominio.Setores.ObjetoValor;
using System.Collections.Generic;
using InfraEstrutura.Geral.Dominio;

namespace Dominio.Setores.Especificacao.Comandos
{
    /// <summary>
    /// Input for AprovarContestacaoSetoresManipulacaoComando. The constructor copies its arguments
    /// with no checks, so a null CodigosSetores reaches the handler's loop unchanged.
    /// </summary>
    public class AprovarContestacaoSetoresComando : Comando
    {
        public DateTime DataColeta { get; set; }

        public List<int> CodigosSetores { get; set; }

        public int CodigoEmpresa { get; set; }

        public int CodigoUsuario { get; set; }

        #region Construtores

        public AprovarContestacaoSetoresComando(DateTime dataColeta, List<int> codigosSetores, int codigoEmpresa, int codigoUsuario)
        {
            DataColeta = dataColeta;
            CodigosSetores = codigosSetores;
            CodigoUsuario = codigoUsuario;
            CodigoEmpresa = codigoEmpresa;
        }

        #endregion
    }
}

namespace Dominio.Setores.Especificacao.Comandos.ManipulacaoComando
{
    /// <summary>
    /// Classe de manipulação do comando de aprovação de contestações
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public sealed class AprovarContestacaoSetoresManipulacaoComando : IManipuladorComando<AprovarContestacaoSetoresComando>
    {
        #region Atributos

        /// <summary>
        /// Every repository that Executar creates is built over this context, so additions and
        /// updates made through different repositories belong to the same context. Dispose releases
        /// it.
        /// </summary>
        private readonly IContextoComandoDominio<ContextoSetores> _contexto;

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor padrão.
        /// </summary>
        /// <param name="contexto">Instância do contexto.</param>
        public AprovarContestacaoSetoresManipulacaoComando(IContextoComandoDominio<ContextoSetores> contexto)
            : base()
        {
            _contexto = contexto;
        }

        #endregion

        #region IManipuladorComando<AprovarContestacaoSetoresComando> Members

        public object Executar(AprovarContestacaoSetoresComando comando)
        {
            var repContestacao = new RepositorioComandoDominio<Contestacao, ContextoSetores>(_contexto);
            var repEmpresaConfig = new RepositorioComandoDominio<EmpresaConfiguracao, ContextoSetores>(_contexto);
            // FirstOrDefault takes the first configuration row for the company, and only its
            // TipoContestacaoSetor decides which kind of contestation is handled below.
            var empConfig = 
                repEmpresaConfig.CarregarPorEspecificacoes(
                                    SetoresEspecificacao.CarregarConfiguracaoEmpresaPorCodigoEmpresa(comando.CodigoEmpresa)
                                ).FirstOrDefault();
            // Turns the configuration into the TiposLogicos value stored in Contestacao.Pacmans.
            // Example: a company set to ContestacaoPorPacman gives Verdadeiro, so a sector that
            // has only a Falso contestation for the date gets a new Verdadeiro one, and the Falso
            // one is not finalized.
            var contestacaoPorPacman = 
                empConfig.TipoContestacaoSetor == TipoContestacaoSetor.ContestacaoPorPacman 
                ? TiposLogicos.Verdadeiro 
                : TiposLogicos.Falso;

            // Returned in Objeto, with one entry per sector code in the order of CodigosSetores.
            List<Dominio.Setores.ObjetoValor.ContestacaoComando> lstContestacaosHistorico = new List<Dominio.Setores.ObjetoValor.ContestacaoComando>();

            foreach (int codigoSetor in comando.CodigosSetores)
            {
                // Loads the sector's contestations for the collection date and passes
                // ContestacaoHistorico as a navigation to load with them, so SalvarHistorico
                // appends to that collection.
                var contestacoes = repContestacao.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarContestacaoPorDataECodigoSetor(codigoSetor, comando.DataColeta),
                                                                                                                        x => x.ContestacaoHistorico).ToList();
                Contestacao contestacaoSalva;

                //Verifica qual é o tipo de contestação por Pacman ou Não Pacman, se for por PAcman, salva as contestações por Pacman
                if (!contestacoes.Any(x => x.Pacmans == contestacaoPorPacman))
                {
                    // No contestation of the configured kind exists, so a new one is created
                    // already in the Finalizada state, dated now, for this sector, date and user.
                    contestacaoSalva = new Contestacao()
                    {
                        CodigoSetor = codigoSetor,
                        DataCadastro = DateTime.Now,
                        DataColeta = comando.DataColeta,
                        StatusContestacao = StatusContestacao.Finalizada,
                        CodigoUsuario = comando.CodigoUsuario,
                        Pacmans = contestacaoPorPacman
                    };
                    // The history entry goes into the new contestation's collection before the
                    // contestation is added, so both are queued together.
                    this.SalvarHistorico(contestacaoSalva, comando);
                    repContestacao.Adicionar(contestacaoSalva);
                }
                else
                {
                    // When several contestations of the configured kind exist, only the first one
                    // returned is finalized and the rest are left as they are.
                    contestacaoSalva = contestacoes.FirstOrDefault(x => x.Pacmans == contestacaoPorPacman);
                    if (contestacaoSalva != null)
                    {
                        contestacaoSalva.StatusContestacao = StatusContestacao.Finalizada;
                        contestacaoSalva.CodigoUsuario = comando.CodigoUsuario;
                        repContestacao.Atualizar(contestacaoSalva);
                        SalvarHistorico(contestacaoSalva, comando);
                    }
                    else
                    {
                        return new RespostaComando() { MensagemErro = $"Ocorreu algum erro ao aprovar os setores.", Sucesso = false };
                    }
                }
                // Sector and user are looked up from the contestation's own codes, so the response
                // carries entities instead of bare codes.
                var repSetor = new RepositorioComandoDominio<Setor, ContextoSetores>(_contexto);
                var setor = repSetor.CarregarPorCodigo(contestacaoSalva.CodigoSetor);

                var repUsuario = new RepositorioComandoDominio<Usuario, ContextoSetores>(_contexto);
                var usuario = repUsuario.CarregarPorCodigo(contestacaoSalva.CodigoUsuario);

                // Responsavel is set on the entity returned to the caller after it has already
                // been added or updated.
                contestacaoSalva.Responsavel = usuario;
                lstContestacaosHistorico.Add(new Dominio.Setores.ObjetoValor.ContestacaoComando() { Contestacao = contestacaoSalva, Setor = setor });
            }
            // One save covers every sector, so nothing is persisted until all codes are processed.
            // An empty CodigosSetores still saves and returns success with an empty list.
            repContestacao.SaveChanges();
            return new RespostaComando() { Objeto = lstContestacaosHistorico, Sucesso = true };
        }

        /// <summary>
        /// Builds a history entry stamped with the current time and the command's user, using the
        /// description of Finalizada as its observation. The entry is appended through the
        /// navigation collection and is persisted only by the later SaveChanges.
        /// </summary>
        private void SalvarHistorico(Contestacao contestacao, AprovarContestacaoSetoresComando comando)
        {
            var contestacaoHistorico = new ContestacaoHistorico()
            {
                CodigoContestacao = contestacao.Codigo,
                CodigoUsuario = comando.CodigoUsuario,
                DataCadastro = DateTime.Now,
                Observacao = StatusContestacao.Finalizada.Descricao(),
                Responsavel = "T",
                Operador = "F"
            };
            // If the collection was never set, one is created before the append.
            if (contestacao.ContestacaoHistorico == null)
                contestacao.ContestacaoHistorico = new List<ContestacaoHistorico>();

            contestacao.ContestacaoHistorico.Add(contestacaoHistorico);
        }

        /// <summary>
        /// Opens a TransactionScope over the context; the caller commits it.
        /// </summary>
        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            // Uses ReadUncommitted when no isolation level is given.
            return new InfraEstrutura.Geral.CQRS.ContextoTransacao<ContextoSetores>(_contexto, isolationLevel);
        }

        /// <summary>
        /// True while an ambient transaction, such as the scope BeginTransaction opens, is active on this thread.
        /// </summary>
        public bool PossuiTransacaoAberta()
        {
            return System.Transactions.Transaction.Current != null;
        }

        /// <summary>
        /// Disposes the injected context, so no repository of this handler can use it afterwards.
        /// </summary>
        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }

        #endregion
    }
}
