/*
 * Builds query filters as EspecificacaoDireta predicates over FiscolApp change records, sessions,
 * users, demands, tasks and their Guid-keyed children. Most methods only capture their arguments
 * in a lambda, so nothing is checked or read until the filter is evaluated. The change-record
 * filters combine a user, an optional demand or task code, one or several
 * TiposInformacoesModificadas, and a date bound. The "since" variants use > or >=, and the
 * "before" variants use a strict <. Only the login filter reads configuration, and it can return
 * null instead of a filter.
 */
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.Geral.Especificacoes;
using Contexto.DemandaTarefa;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Contexto.DemandaTarefa.Tipos;
using DemandaStatus = Contexto.DemandaTarefa.Tipos.StatusDemanda;
using TarefaStatus = Contexto.DemandaTarefa.Tipos.StatusTarefa;
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Dominio.DemandaTarefa.Especificacao
{
    public class RestEspeficicacao
    {
        /// <summary>
        /// Requires DataHora strictly later than ifModifiedSince, so a record stamped exactly at
        /// that instant is excluded. Both type sides are cast to int, so the types match by numeric
        /// value.
        /// </summary>
        public static IEspecificacao<Contexto.DemandaTarefa.Entidades.FiscolApp.FiscolAppLastModified> CarregarLastModifiedPorCodigoUsuarioETipo(int codigoUsuario, TiposInformacoesModificadas tipoInformacaoModificada, DateTime ifModifiedSince)
        {
            return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && (int)s.TipoInformacao == (int)tipoInformacaoModificada && s.DataHora > ifModifiedSince);
        }

        /// <summary>
        /// Uses the single code in CodigoTipoUsuarioFiscal when it is set; only when that is blank
        /// or absent does it read the ;-separated list in CodigoTiposUsuarioFiscal. Example: a
        /// blank first key and a second key of "3;;7" give codes [3, 7], because blank pieces are
        /// skipped. A missing second key makes Split run on null, and a non-numeric piece makes
        /// Convert.ToInt32 throw; both land in the catch, which returns null, so callers must check
        /// for null.
        /// </summary>
        public static IEspecificacao<Usuario> CarregarUsuarioPorLogin(string usuario)
        {
            try
            {
                string codigo = ConfigurationManager.AppSettings["CodigoTipoUsuarioFiscal"];
                List<int> codigosTipos = new List<int>();
                if (string.IsNullOrWhiteSpace(codigo))
                {
                    string[] codigosComSeparacao = ConfigurationManager.AppSettings["CodigoTiposUsuarioFiscal"].Split(';');

                    foreach (string codigoComSeparacao in codigosComSeparacao)
                        if (!string.IsNullOrWhiteSpace(codigoComSeparacao))
                            codigosTipos.Add(Convert.ToInt32(codigoComSeparacao));
                }
                else codigosTipos.Add(Convert.ToInt32(codigo));

                // The name comparison ignores case because both sides are lowered, Apagado must be
                // exactly "F", and CodigoTipoUsuario must be one of the collected codes; if no
                // codes were collected, no user matches. The lambda runs only when the filter is
                // evaluated, outside this try, so exceptions raised then are not caught here.
                return new EspecificacaoDireta<Usuario>(s => s.Nome.ToLower().Equals(usuario.ToLower()) && s.Apagado.Equals("F") && codigosTipos.Contains(s.CodigoTipoUsuario.Value));
            }
            catch (Exception ex)
            {
                // Logs a fixed explanatory message first, then the real exception, before falling
                // back to null.
                Logger.Error(new Exception("Chaves CodigoTipoUsuarioFiscal e CodigoTiposUsuarioFiscal não foram configuradas corretamente, verifique que a se a primeira é configurada pra uma empresa, a segunda não é necessária e a segunda só para multiempresa e separada por ;"));
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Matches only the exact token, and only in sessions whose DataHoraLogout is null.
        /// </summary>
        public static IEspecificacao<FiscolAppSessao> CarregarTokenParaSessaoAtiva(string token)
        {
            return new EspecificacaoDireta<FiscolAppSessao>(s => s.Token.Equals(token) && s.DataHoraLogout == null);
        }

        /// <summary>
        /// Uses the same predicate as CarregarTokenParaSessaoAtiva, so both accept exactly the same
        /// sessions.
        /// </summary>
        public static IEspecificacao<FiscolAppSessao> CarregarSessaoPorToken(string token)
        {
            return new EspecificacaoDireta<FiscolAppSessao>(s => s.Token.Equals(token) && s.DataHoraLogout == null);
        }

        /// <summary>
        /// With a date, keeps records at or after ifModifiedSince (&gt;=), so one stamped exactly
        /// at that instant is returned; without a date, every record for the user and type matches.
        /// </summary>
        public static IEspecificacao<FiscolAppLastModified> CarregarUltimasModificacoesPorUsuario(TiposInformacoesModificadas tipoInformacaoModificada, int codigoUsuario, DateTime? ifModifiedSince)
        {
            if (ifModifiedSince.HasValue)
                return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && (int)s.TipoInformacao == (int)tipoInformacaoModificada && s.DataHora >= ifModifiedSince);
            else
                return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && (int)s.TipoInformacao == (int)tipoInformacaoModificada);
        }

        /// <summary>
        /// Strict &lt;: with dateTime 10:00, a record at 09:59 is kept and one at 10:00 is not.
        /// </summary>
        public static IEspecificacao<FiscolAppLastModified> CarregarPorUsuarioEData(int codigoUsuario, DateTime dateTime, TiposInformacoesModificadas tipoInfo)
        {
            return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && s.DataHora < dateTime && (int)s.TipoInformacao == (int)tipoInfo);
        }

        /// <summary>
        /// List overload: the record's type must be in tipoInfo, so an empty list matches nothing;
        /// here enums are compared directly, without the int cast.
        /// </summary>
        public static IEspecificacao<FiscolAppLastModified> CarregarPorUsuarioEData(int codigoUsuario, DateTime dateTime, List<TiposInformacoesModificadas> tipoInfo)
        {
            return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && s.DataHora < dateTime && tipoInfo.Contains(s.TipoInformacao));
        }

        /// <summary>
        /// Adds codigoDemanda to the user, type and strict &lt; date conditions of
        /// CarregarPorUsuarioEData.
        /// </summary>
        public static IEspecificacao<FiscolAppLastModified> CarregarPorUsuarioDataEDemanda(int codigoUsuario, DateTime dateTime, TiposInformacoesModificadas tipoInfo, long codigoDemanda)
        {
            return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && s.CodigoDemanda == codigoDemanda && s.DataHora < dateTime && (int)s.TipoInformacao == (int)tipoInfo);
        }

        public static IEspecificacao<FiscolAppLastModified> CarregarPorUsuarioDataEDemanda(int codigoUsuario, DateTime dateTime, List<TiposInformacoesModificadas> tipoInfo, long codigoDemanda)
        {
            return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && s.CodigoDemanda == codigoDemanda && s.DataHora < dateTime && tipoInfo.Contains(s.TipoInformacao));
        }

        /// <summary>
        /// Has no user or date bound: it matches every record of this type for the demand, for any
        /// user.
        /// </summary>
        public static IEspecificacao<FiscolAppLastModified> CarregarPorDemandaETipoModificacao(long codigoDemanda, TiposInformacoesModificadas tipoModificacao)
        {
            return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoDemanda == codigoDemanda && (int)s.TipoInformacao == (int)tipoModificacao);
        }

        /// <summary>
        /// Uses strict &gt;, unlike the &gt;= of the single-type overload and the demand and task
        /// variants, so a record stamped exactly at ifModifiedSince is skipped here.
        /// </summary>
        public static IEspecificacao<FiscolAppLastModified> CarregarUltimasModificacoesPorUsuario(List<TiposInformacoesModificadas> tiposInformacoesModificadas, int codigoUsuario, DateTime? ifModifiedSince)
        {
            if (ifModifiedSince.HasValue)
                return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && tiposInformacoesModificadas.Contains(s.TipoInformacao) && s.DataHora > ifModifiedSince);
            else
                return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && tiposInformacoesModificadas.Contains(s.TipoInformacao));
        }

        /// <summary>
        /// Demand-scoped form of the list overload above, but with &gt;=, so a record on the
        /// boundary instant is included.
        /// </summary>
        public static IEspecificacao<FiscolAppLastModified> CarregarUltimasModificacoesPorCodigoDemanda(List<TiposInformacoesModificadas> tiposInformacoesModificadas, int codigoUsuario, DateTime? ifModifiedSince, long codigoDemanda)
        {
            if (ifModifiedSince.HasValue)
                return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && s.CodigoDemanda == codigoDemanda && tiposInformacoesModificadas.Contains(s.TipoInformacao) && s.DataHora >= ifModifiedSince);
            else
                return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && s.CodigoDemanda == codigoDemanda && tiposInformacoesModificadas.Contains(s.TipoInformacao));
        }

        /// <summary>
        /// Same as the demand variant, but filtered on CodigoTarefa instead.
        /// </summary>
        public static IEspecificacao<FiscolAppLastModified> CarregarUltimasModificacoesPorCodigoTarefa(List<TiposInformacoesModificadas> tiposInformacoesModificadas, int codigoUsuario, DateTime? ifModifiedSince, long codigoTarefa)
        {
            if (ifModifiedSince.HasValue)
                return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && s.CodigoTarefa == codigoTarefa && tiposInformacoesModificadas.Contains(s.TipoInformacao) && s.DataHora >= ifModifiedSince);
            else
                return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && s.CodigoTarefa == codigoTarefa && tiposInformacoesModificadas.Contains(s.TipoInformacao));
        }

        /// <summary>
        /// Task counterpart of CarregarPorUsuarioDataEDemanda: strict &lt; on the date, with a list
        /// of types.
        /// </summary>
        public static IEspecificacao<FiscolAppLastModified> CarregarPorUsuarioDataETarefa(int codigoUsuario, DateTime dateTime, List<TiposInformacoesModificadas> tipoInfo, long codigoTarefa)
        {
            return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && s.CodigoTarefa == codigoTarefa && s.DataHora < dateTime && tipoInfo.Contains(s.TipoInformacao));
        }

        /// <summary>
        /// Task counterpart of CarregarPorDemandaETipoModificacao, likewise with no user filter.
        /// </summary>
        public static IEspecificacao<FiscolAppLastModified> CarregarPorTarefaETipoModificacao(long codigoTarefa, TiposInformacoesModificadas tipoModificacao)
        {
            return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoTarefa == codigoTarefa && (int)s.TipoInformacao == (int)tipoModificacao);
        }

        public static IEspecificacao<FiscolAppLastModified> CarregarPorUsuarioDataETarefa(int codigoUsuario, DateTime dateTime, TiposInformacoesModificadas tipoInfo, long codigoTarefa)
        {
            return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoUsuario && s.CodigoTarefa == codigoTarefa && s.DataHora < dateTime && (int)s.TipoInformacao == (int)tipoInfo);
        }

        /// <summary>
        /// Only Agendada or EmAndamento demands whose CodigoFiscal is this user; any other status
        /// is excluded.
        /// </summary>
        public static IEspecificacao<Demanda> CarregarDemandasAtivasParaFiscal(int codigoUsuario)
        {
            return new EspecificacaoDireta<Demanda>(s => s.CodigoFiscal == codigoUsuario 
                && (s.Status == DemandaStatus.Agendada || s.Status == DemandaStatus.EmAndamento));
        }

        /// <summary>
        /// Same two statuses for tasks, plus StatusAgendamento must be exactly "T"; a task with any
        /// other value is excluded.
        /// </summary>
        public static IEspecificacao<Tarefa> CarregarTarefasAtivasParaFiscal(int codigoUsuario)
        {
            return new EspecificacaoDireta<Tarefa>(s => s.CodigoFiscal == codigoUsuario && (s.Status == TarefaStatus.Agendada 
                || s.Status == TarefaStatus.EmAndamento) && s.StatusAgendamento == "T");
        }

        /// <summary>
        /// Exact equality on the Guid string; this code does no trimming or case folding.
        /// </summary>
        public static IEspecificacao<Demanda> CarregarDemandaPorGuid(string key)
        {
            return new EspecificacaoDireta<Demanda>(x => x.Guid == key);
        }

        /// <summary>
        /// Each Guid lookup from here on applies the same exact equality to its own entity type.
        /// </summary>
        public static IEspecificacao<DemandaApontamento> CarregarApontamentoDemandaPorGuid(string key)
        {
            return new EspecificacaoDireta<DemandaApontamento>(x => x.Guid == key);
        }

        public static IEspecificacao<TarefaApontamento> CarregarApontamentoTarefaPorGuid(string key)
        {
            return new EspecificacaoDireta<TarefaApontamento>(x => x.Guid == key);
        }

        public static IEspecificacao<DemandaColaborador> CarregarColaboradorDemandaPorGuid(string key)
        {
            return new EspecificacaoDireta<DemandaColaborador>(x => x.Guid == key);
        }

        public static IEspecificacao<TarefaColaborador> CarregarColaboradorTarefaPorGuid(string key)
        {
            return new EspecificacaoDireta<TarefaColaborador>(x => x.Guid == key);
        }

    }
}
