/*
 * Builds query filters for demands, tasks, their collaborators and apontamentos, vehicles, users,
 * app sessions and vertical-table rows. Each filter is a lambda predicate wrapped in
 * EspecificacaoDireta and returned as IEspecificacao. The methods keep no state and do not call
 * each other; a caller picks one, passes the keys it captures and applies the returned
 * specification to its own query. Many filters pin the company code and several leave out
 * cancelled demands or tasks, so the same key can yield different rows depending on the method
 * chosen. Two report builders join one specification per key, and one method reads application
 * settings to decide which user types qualify.
 */
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;
using Contexto.DemandaTarefa.Tipos;
using Dominio.DemandaTarefa.Enumeradores;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.Geral.Especificacoes;
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Linq;

namespace Dominio.DemandaTarefa.Especificacao
{
    public static class DemandaTarefaEspecificacao
    {
        public static IEspecificacao<Demanda> CarregarDemandaPorCodigo(int codigoDemanda)
        {
            // Matches on Codigo alone, with no company check. The long overload below builds the
            // same filter, so the argument's type decides which one is bound.
            return new EspecificacaoDireta<Demanda>(s => s.Codigo == codigoDemanda);
        }

        /// <summary>
        /// Compares Guid with Equals on the given string. The internal CarregarTarefaPorGuid
        /// applies the same test to tasks.
        /// </summary>
        public static IEspecificacao<Demanda> CarregarDemandaPorGuid(string guid) => new EspecificacaoDireta<Demanda>(s => s.Guid.Equals(guid));

        public static IEspecificacao<Demanda> CarregarDemandaPorCodigo(long id)
        {
            return new EspecificacaoDireta<Demanda>(s => s.Codigo == id);
        }

        public static IEspecificacao<TarefaColaborador> CarregarTarefasSemColaboradores()
        {
            // Selects collaborator links whose NomeColaborador is null, with no task or company
            // restriction.
            return new EspecificacaoDireta<TarefaColaborador>(s => s.NomeColaborador == null);
        }

        public static IEspecificacao<DemandaApontamento> CarregarFotoDemandaPorCodigo(int codigoDemanda, int codigoEmpresa)
        {
            // The company is checked through the Demanda navigation, so a record matches only when
            // its parent demand has this CodigoEmpresa. The task version below uses the same
            // pattern through Tarefa.
            return new EspecificacaoDireta<DemandaApontamento>(s => s.CodigoDemanda == codigoDemanda && s.Demanda.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<TarefaApontamento> CarregarFotoTarefaPorCodigo(int codigoTarefa, int codigoEmpresa)
        {
            return new EspecificacaoDireta<TarefaApontamento>(s => s.CodigoTarefa == codigoTarefa && s.Tarefa.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<TabelaVerticalRepositorio> CarregarCodigosFiscaisPorEmpresaTabelaCampoChave(int codigoTabela, int codigoCampoChave)
        {
            // Keeps vertical-table rows whose Apagado equals "F" for one table code and one field
            // code.
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(s => s.Apagado.Equals("F") && s.CodigoTabela == codigoTabela && s.CodigoCampo == codigoCampoChave);
        }

        public static IEspecificacao<TabelaVerticalRepositorio> CarregarDescricaoFiscaisPorEmpresaTabelaCampoChave(int codigoTabela, params int[] codigoCampoRetorno)
        {
            // Like the key lookup above, but it accepts several field codes through params. A call
            // with no field codes passes an empty array, so Contains never matches and no row
            // qualifies.
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(s => s.Apagado.Equals("F") && s.CodigoTabela == codigoTabela && codigoCampoRetorno.Contains(s.CodigoCampo));
        }

        public static IEspecificacao<Demanda> CarregarDemandaPorDataAbertura(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            // Both ends of the range are inclusive and cancelled demands are left out. If
            // dataFinal is midnight at the start of a day, a demand opened at 09:00 that day falls
            // outside the range, so a caller wanting that whole day must pass its last instant.
            return new EspecificacaoDireta<Demanda>(s => s.DataAbertura >= dataInicial && s.DataAbertura <= dataFinal && s.Status != StatusDemanda.Cancelada && s.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<Demanda> CarregarDemandaPorDataTermino(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            // Applies the same inclusive range to DataFechamento instead, with the same cancelled
            // and company checks.
            return new EspecificacaoDireta<Demanda>(s => s.DataFechamento >= dataInicial && s.DataFechamento <= dataFinal && s.Status != StatusDemanda.Cancelada && s.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<Demanda> CarregarDemandasAbertas(int codigoEmpresa)
        {
            // Four statuses count as open here: Pausada, EmCampo, Coletora and Pendente. Any other
            // status, Cancelada included, is excluded. The task version further down does not list
            // Coletora.
            return new EspecificacaoDireta<Demanda>(s => (s.Status == StatusDemanda.Pausada || s.Status == StatusDemanda.EmCampo || s.Status == StatusDemanda.Coletora || s.Status == StatusDemanda.Pendente)
            && s.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<Demanda> CarregarDemandasPorBairro(int codigoBairro, int codigoEmpresa)
        {
            // Besides the bairro and company, this filter also drops cancelled demands, which the
            // Bairro branch of CarregarDemandasPorTipoForma does not.
            return new EspecificacaoDireta<Demanda>(s => s.CodigoBairro == codigoBairro && s.CodigoEmpresa == codigoEmpresa && s.Status != StatusDemanda.Cancelada);
        }

        public static IEspecificacao<Demanda> CarregarDemandasPorTipoForma(int codigoGrupo, int codigoEmpresa, TipoForma tipoForma)
        {
            // Chooses which grouping column is compared with codigoGrupo. No status test is added
            // in any branch, so cancelled demands are included.
            switch (tipoForma)
            {
                case TipoForma.MacroSetor:
                    return new EspecificacaoDireta<Demanda>(s => s.CodigoMacroSetor == codigoGrupo && s.CodigoEmpresa == codigoEmpresa);

                case TipoForma.Regiao:
                    return new EspecificacaoDireta<Demanda>(s => s.CodigoRegiao == codigoGrupo && s.CodigoEmpresa == codigoEmpresa);

                case TipoForma.Setor:
                    return new EspecificacaoDireta<Demanda>(s => s.CodigoSetor == codigoGrupo && s.CodigoEmpresa == codigoEmpresa);

                case TipoForma.Bairro:
                    return new EspecificacaoDireta<Demanda>(s => s.CodigoBairro == codigoGrupo && s.CodigoEmpresa == codigoEmpresa);
            }

            // Any TipoForma value not handled above falls back to the bairro comparison, so an
            // unexpected value still yields a filter instead of throwing.
            return new EspecificacaoDireta<Demanda>(s => s.CodigoBairro == codigoGrupo && s.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<Tarefa> CarregarTarefasPorBairro(int codigoBairro)
        {
            // There is no company check; only the bairro code and the non-cancelled status narrow
            // the result.
            return new EspecificacaoDireta<Tarefa>(s => s.CodigoBairro == codigoBairro && s.Status != StatusTarefa.Cancelada);
        }

        public static IEspecificacao<Tarefa> CarregarTarefasPorBairros(List<int> codigoBairro, int codigoRegiao)
        {
            // A task must be in the bairro list and also match the region exactly. An empty list
            // matches nothing.
            return new EspecificacaoDireta<Tarefa>(s => codigoBairro.Contains(s.CodigoBairro) && s.CodigoRegiao == codigoRegiao && s.Status != StatusTarefa.Cancelada);
        }

        public static IEspecificacao<Usuario> CarregarUsuariosPorEmpresa(int codigoEmpresa)
        {
            return new EspecificacaoDireta<Usuario>(u => u.CodigoEmpresa == codigoEmpresa);
        }

        /// <summary>
        /// Open tasks of the company are Pausada, EmCampo or Pendente.
        /// </summary>
        public static IEspecificacao<Tarefa> CarregarTarefasAbertas(int codigoEmpresa)
        {
            // Coletora, which counts as open for demands, is not among the open task statuses
            // here.
            return new EspecificacaoDireta<Tarefa>(s => (s.Status == StatusTarefa.Pausada || s.Status == StatusTarefa.EmCampo || s.Status == StatusTarefa.Pendente)
            && s.CodigoEmpresa == codigoEmpresa);
        }

        /// <summary>
        /// Uses an inclusive range on DataHoraInicio, excludes cancelled tasks and keeps only the
        /// company's.
        /// </summary>
        public static IEspecificacao<Tarefa> CarregarTarefasPorPeriodo(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            return new EspecificacaoDireta<Tarefa>(s => s.DataHoraInicio >= dataInicial && s.DataHoraInicio <= dataFinal && s.Status != StatusTarefa.Cancelada && s.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<Tarefa> CarregarTarefasPorPeriodoFim(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            // Mirrors the start-period filter on DataHoraFim, with the same inclusive ends and
            // checks.
            return new EspecificacaoDireta<Tarefa>(s => s.DataHoraFim >= dataInicial && s.DataHoraFim <= dataFinal && s.Status != StatusTarefa.Cancelada && s.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<Demanda> CarregarRelatorioDemandas(List<int> lista)
        {
            // Starts as null so that the first key creates the specification and later keys are
            // joined onto it. An empty list never enters the loop, and the method then returns
            // null, which callers must handle.
            Especificacao<Demanda> espec = null;

            // Each foreach iteration has its own chave variable, so every lambda keeps its own key
            // rather than the last one.
            foreach (var chave in lista)
            {
                if (espec == null)
                    espec = new EspecificacaoDireta<Demanda>(va => va.Codigo.Equals(chave));
                else
                    espec |= new EspecificacaoDireta<Demanda>(va => va.Codigo.Equals(chave));
            }

            return espec;
        }

        public static IEspecificacao<TarefaApontamento> CarregarApontamentoPorCodigo(int codigoApontamento)
        {
            return new EspecificacaoDireta<TarefaApontamento>(a => a.Codigo == codigoApontamento);
        }

        public static IEspecificacao<TabelaVerticalRepositorioForma> CarregarVinculacaoForma(int codigoSetor)
        {
            // Selects form-link rows for one grupo code whose Apagado equals "F".
            // CarregarVinculacaoFormaEntidade builds the same filter but compares with == instead
            // of Equals.
            return new EspecificacaoDireta<TabelaVerticalRepositorioForma>(a => a.CodigoGrupo == codigoSetor && a.Apagado.Equals("F"));
        }

        public static IEspecificacao<TarefaApontamento> CarregarApontamentosTarefa(int codigoTarefa)
        {
            return new EspecificacaoDireta<TarefaApontamento>(a => a.CodigoTarefa == codigoTarefa);
        }

        public static IEspecificacao<DemandaTarefaLog> CarregarHistoricoAlteracoesTarefa(int codigoTarefa, int codigoEmpresa)
        {
            // Filters the change log by CodigoTarefa alone.
            return new EspecificacaoDireta<DemandaTarefaLog>(a => a.CodigoTarefa == codigoTarefa);
        }

        public static IEspecificacao<DemandaTarefaLog> CarregarHistoricoAlteracoesDemanda(int codigoDemanda, int codigoEmpresa)
        {
            // Filters the change log by CodigoDemanda alone.
            return new EspecificacaoDireta<DemandaTarefaLog>(a => a.CodigoDemanda == codigoDemanda);
        }

        public static IEspecificacao<FormaCoordenada> CarregarCoordenadasPorForma(int codigoForma)
        {
            return new EspecificacaoDireta<FormaCoordenada>(f => f.CodigoForma == codigoForma);
        }

        public static IEspecificacao<Tarefa> CarregarRelatorioTarefas(List<int> lista)
        {
            // Follows the same pattern as CarregarRelatorioDemandas: it returns null for an empty
            // list and otherwise joins one single-code filter per entry with |.
            Especificacao<Tarefa> espec = null;

            foreach (var chave in lista)
            {
                if (espec == null)
                    espec = new EspecificacaoDireta<Tarefa>(va => va.Codigo.Equals(chave));
                else
                    espec |= new EspecificacaoDireta<Tarefa>(va => va.Codigo.Equals(chave));
            }

            return espec;
        }

        /// <summary>
        /// Internal, so only code in the same assembly can call it. It matches tasks by Guid, like
        /// the demand version.
        /// </summary>
        internal static IEspecificacao<Tarefa> CarregarTarefaPorGuid(string guid) => new EspecificacaoDireta<Tarefa>(s => s.Guid.Equals(guid));

        public static IEspecificacao<Usuario> CarregarUsuariosPorEmpresaETipoFiscal(int codigoEmpresa)
        {
            try
            {
                // Two settings decide the allowed user types. CodigoTipoUsuarioFiscal holds a
                // single code and takes precedence when it is not blank; otherwise
                // CodigoTiposUsuarioFiscal is read as a list separated by ';'.
                var configCodigoTipoUsuarioFiscal = ConfigurationManager.AppSettings["CodigoTipoUsuarioFiscal"];

                List<int> codigosTipos = new List<int>();

                if (string.IsNullOrWhiteSpace(configCodigoTipoUsuarioFiscal))
                {
                    // Blank pieces are skipped, so a value such as "3;7;" gives the codes 3 and 7.
                    // If this key is absent, AppSettings returns null, Split throws, and the catch
                    // below handles it.
                    var codigosTiposConfig = ConfigurationManager.AppSettings["CodigoTiposUsuarioFiscal"].Split(';');

                    foreach (var item in codigosTiposConfig)
                        if (!string.IsNullOrWhiteSpace(item))
                            codigosTipos.Add(Convert.ToInt32(item));
                }
                else
                {
                    // A non-numeric value makes Convert.ToInt32 throw a FormatException, which
                    // also ends in the catch.
                    codigosTipos.Add(Convert.ToInt32(configCodigoTipoUsuarioFiscal));
                }

                // The lambda captures codigosTipos, so the allowed codes are fixed when the
                // specification is built. Only users with Apagado equal to "F" match.
                return new EspecificacaoDireta<Usuario>(f => f.CodigoEmpresa == codigoEmpresa && f.Apagado == "F" && codigosTipos.Contains(f.CodigoTipoUsuario.Value));
            }
            catch (Exception ex)
            {
                // A failure while reading or parsing the settings is logged twice, first as a
                // message naming both keys and then as the original exception. The method then
                // returns null instead of a specification.
                Logger.Error(new Exception("Chaves CodigoTipoUsuarioFiscal e CodigoTiposUsuarioFiscal não foram configuradas corretamente, verifique que a se a primeira é configurada pra uma empresa, a segunda não é necessária e a segunda só para multiempresa e separada por ;"));
                Logger.Error(ex);

                return null;
            }
        }

        public static IEspecificacao<Veiculo> CarregarVeiculosPorEmpresa(int codigoEmpresa)
        {
            // Keeps the company's vehicles whose Apagado equals "F".
            return new EspecificacaoDireta<Veiculo>(v => v.CodigoEmpresa == codigoEmpresa && v.Apagado == "F");
        }

        public static IEspecificacao<TabelaVerticalRepositorioForma> CarregarVinculacaoFormaEntidade(int codigoGrupo)
        {
            return new EspecificacaoDireta<TabelaVerticalRepositorioForma>(a => a.CodigoGrupo == codigoGrupo && a.Apagado == "F");
        }

        public static IEspecificacao<Veiculo> CarregarVeiculoPorCodigo(int codigoVeiculo)
        {
            return new EspecificacaoDireta<Veiculo>(v => v.Codigo == codigoVeiculo);
        }

        public static IEspecificacao<Veiculo> CarregarVeiculosPorCodigos(List<int> listaVeiculos)
        {
            // Matches on vehicle codes only, with no company or Apagado check.
            return new EspecificacaoDireta<Veiculo>(v => listaVeiculos.Contains(v.Codigo));
        }

        public static IEspecificacao<TabelaVerticalRepositorioForma> CarregarVinculacoesPorListaCodigos(List<int> listaCodigos)
        {
            // Applies the Apagado test of CarregarVinculacaoForma to many grupo codes at once
            // through list membership.
            return new EspecificacaoDireta<TabelaVerticalRepositorioForma>(v => listaCodigos.Contains(v.CodigoGrupo) && v.Apagado.Equals("F"));
        }

        public static IEspecificacao<FiscolAppSessao> CarregarSessaoPorToken(string token)
        {
            // Matches the session token with Equals. There is no logout test, so a session with a
            // logout time and this token also matches.
            return new EspecificacaoDireta<FiscolAppSessao>(v => v.Token.Equals(token));
        }

        public static IEspecificacao<FiscolAppSessao> CarregarSessaoPorCodigoUsuarioEDataLogoutNula(int codigoUsuario)
        {
            // Treats a session as open when its DataHoraLogout is null. CarregarSessaoPorFiscal
            // builds the same filter.
            return new EspecificacaoDireta<FiscolAppSessao>(v => v.CodigoUsuario == codigoUsuario && v.DataHoraLogout == null);
        }

        public static IEspecificacao<RastreamentoHistorico> CarregarHistoricoData(int codigoVeiculo, DateTime dataBusca)
        {
            // Requires DataHora to be strictly later than dataBusca, so a point stored exactly at
            // that instant is left out.
            return new EspecificacaoDireta<RastreamentoHistorico>(h => h.CodigoVeiculo == codigoVeiculo && h.DataHora > dataBusca);
        }

        public static IEspecificacao<Demanda> CarregarDemandasPorCodigos(List<int> codigos)
        {
            // Filters by codes only, with no company or status check. CarregarDemandaPorCodigos at
            // the end adds both. CarregarDemandasPorCodigo builds the same predicate as this one.
            return new EspecificacaoDireta<Demanda>(v => codigos.Contains(v.Codigo));
        }

        public static IEspecificacao<Tarefa> CarregarTarefasPorCodigos(List<int> codigosTarefas)
        {
            return new EspecificacaoDireta<Tarefa>(t => codigosTarefas.Contains(t.Codigo));
        }

        public static IEspecificacao<Tarefa> CarregarTarefaPorCodigo(long id)
        {
            return new EspecificacaoDireta<Tarefa>(t => t.Codigo == id);
        }

        public static IEspecificacao<Tarefa> CarregarTarefasPorTipoForma(int codigoGrupo, int codigoEmpresa, TipoForma tipoForma)
        {
            // Has the same branches as the demand version, but every branch, the bairro fallback
            // included, also drops cancelled tasks.
            switch (tipoForma)
            {
                case TipoForma.MacroSetor:
                    return new EspecificacaoDireta<Tarefa>(s => s.CodigoMacroSetor == codigoGrupo && s.CodigoEmpresa == codigoEmpresa && s.Status != StatusTarefa.Cancelada);

                case TipoForma.Regiao:
                    return new EspecificacaoDireta<Tarefa>(s => s.CodigoRegiao == codigoGrupo && s.CodigoEmpresa == codigoEmpresa && s.Status != StatusTarefa.Cancelada);

                case TipoForma.Setor:
                    return new EspecificacaoDireta<Tarefa>(s => s.CodigoSetor == codigoGrupo && s.CodigoEmpresa == codigoEmpresa && s.Status != StatusTarefa.Cancelada);

                case TipoForma.Bairro:
                    return new EspecificacaoDireta<Tarefa>(s => s.CodigoBairro == codigoGrupo && s.CodigoEmpresa == codigoEmpresa && s.Status != StatusTarefa.Cancelada);
            }

            return new EspecificacaoDireta<Tarefa>(s => s.CodigoBairro == codigoGrupo && s.CodigoEmpresa == codigoEmpresa && s.Status != StatusTarefa.Cancelada);
        }

        public static IEspecificacao<Demanda> CarregarDemandasPorCodigo(List<int> listaCodigos)
        {
            return new EspecificacaoDireta<Demanda>(s => listaCodigos.Contains(s.Codigo));
        }

        public static IEspecificacao<FiscolAppLastModified> CarregarLastModifiedDadoApoioPorHash(int codigoFiscal, TiposInformacoesModificadas tipo)
        {
            // Picks records for one user code and one information kind, comparing the
            // TiposInformacoesModificadas value directly.
            return new EspecificacaoDireta<FiscolAppLastModified>(s => s.CodigoUsuario == codigoFiscal && s.TipoInformacao == tipo);
        }

        public static IEspecificacao<Tarefa> CarregarTarefasPorCodigo(List<int> listaCodigos)
        {
            return new EspecificacaoDireta<Tarefa>(s => listaCodigos.Contains(s.Codigo));
        }

        public static IEspecificacao<FiscolAppSessao> CarregarSessaoPorFiscal(int codigoFiscal)
        {
            return new EspecificacaoDireta<FiscolAppSessao>(s => s.CodigoUsuario == codigoFiscal && s.DataHoraLogout == null);
        }

        public static IEspecificacao<TabelaVerticalRepositorio> CarregarDispositivoPorConfig(ConfiguracaoTabelaDispositivo config, string dispositivo)
        {
            // Finds the row whose key field, named by config, holds the device identifier in
            // ValorString. Both the table and field codes come from the
            // ConfiguracaoTabelaDispositivo passed in.
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(s => s.CodigoTabela == config.CodigoTabela && s.CodigoCampo == config.CodigoCampoChave && s.ValorString.Equals(dispositivo));
        }

        public static IEspecificacao<TabelaVerticalRepositorio> CarregarDispositivoRegistrationPorConfig(ConfiguracaoTabelaDispositivo config, int codigoGrupo)
        {
            // Uses the registration field code from the same config and matches on codigoGrupo
            // rather than on a string value.
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(s => s.CodigoTabela == config.CodigoTabela && s.CodigoCampo == config.CodigoCampoRegistroGoogle && s.CodigoGrupo == codigoGrupo);
        }

        public static IEspecificacao<FiscolAppSessao> CarregarSessaoPorRegistrationId(string registrationId)
        {
            // Matches RegistrationId with Equals. There is no logout test, so sessions with or
            // without a logout time can match.
            return new EspecificacaoDireta<FiscolAppSessao>(v => v.RegistrationId.Equals(registrationId));
        }

        public static IEspecificacao<FiscolAppSessao> CarregarSessaoPorCodigo(int codigoSessao)
        {
            return new EspecificacaoDireta<FiscolAppSessao>(v => v.Codigo == codigoSessao);
        }

        public static IEspecificacao<DemandaApontamento> CarregarApontamentosDemanda(int codigoDemanda)
        {
            return new EspecificacaoDireta<DemandaApontamento>(a => a.CodigoDemanda == codigoDemanda);
        }

        public static IEspecificacao<DemandaApontamento> CarregarApontamentosDemandasSemEndereco()
        {
            // Selects records whose EnderecoProspectado is 0. The next three methods apply the
            // same test to demand photos, task records and task photos.
            return new EspecificacaoDireta<DemandaApontamento>(a => a.EnderecoProspectado == 0);
        }

        public static IEspecificacao<DemandaApontamentoFoto> CarregarApontamentosDemandasFotosSemEndereco()
        {
            return new EspecificacaoDireta<DemandaApontamentoFoto>(a => a.EnderecoProspectado == 0);
        }

        public static IEspecificacao<TarefaApontamento> CarregarApontamentosTarefasSemEndereco()
        {
            return new EspecificacaoDireta<TarefaApontamento>(a => a.EnderecoProspectado == 0);
        }

        public static IEspecificacao<TarefaApontamentoFoto> CarregarApontamentosTarefasFotosSemEndereco()
        {
            return new EspecificacaoDireta<TarefaApontamentoFoto>(a => a.EnderecoProspectado == 0);
        }

        public static IEspecificacao<DemandaApontamento> CarregarListaApontamentosDemandas(List<int> codigosApontamento)
        {
            // Looks up several demand records by their own Codigo. The next three methods do the
            // same for demand photos, task records and task photos.
            return new EspecificacaoDireta<DemandaApontamento>(a => codigosApontamento.Contains(a.Codigo));
        }

        public static IEspecificacao<DemandaApontamentoFoto> CarregarListaApontamentosDemandasFotos(List<int> codigosApontamento)
        {
            return new EspecificacaoDireta<DemandaApontamentoFoto>(a => codigosApontamento.Contains(a.Codigo));
        }

        public static IEspecificacao<TarefaApontamento> CarregarListaApontamentosTarefas(List<int> codigosApontamento)
        {
            return new EspecificacaoDireta<TarefaApontamento>(a => codigosApontamento.Contains(a.Codigo));
        }

        public static IEspecificacao<TarefaApontamentoFoto> CarregarListaApontamentosTarefasFotos(List<int> codigosApontamento)
        {
            return new EspecificacaoDireta<TarefaApontamentoFoto>(a => codigosApontamento.Contains(a.Codigo));
        }

        public static IEspecificacao<DemandaColaborador> CarregarColaboradoresDemanda(int codigoDemanda)
        {
            return new EspecificacaoDireta<DemandaColaborador>(c => c.CodigoDemanda == codigoDemanda);
        }

        public static IEspecificacao<DemandaColaborador> CarregarColaboradoresDemandas(List<int> codigosDemandas)
        {
            // Returns the links for every listed demand. An empty list matches no link.
            return new EspecificacaoDireta<DemandaColaborador>(c => codigosDemandas.Contains(c.CodigoDemanda));
        }

        public static IEspecificacao<TarefaColaborador> CarregarColaboradoresTarefa(int codigoTarefa)
        {
            return new EspecificacaoDireta<TarefaColaborador>(c => c.CodigoTarefa == codigoTarefa);
        }

        /// <summary>
        /// List overload of the single-task version above. An empty list matches no link.
        /// </summary>
        public static IEspecificacao<TarefaColaborador> CarregarColaboradoresTarefa(List<int> codigosTarefas)
        {
            return new EspecificacaoDireta<TarefaColaborador>(c => codigosTarefas.Contains(c.CodigoTarefa));
        }

        internal static IEspecificacao<Demanda> CarregarDemandaPorCodigos(int codigoEmpresa, List<int> codigosDemandas)
        {
            // Internal. Unlike CarregarDemandasPorCodigos, this version also requires the company
            // code and leaves out cancelled demands.
            return new EspecificacaoDireta<Demanda>(c => codigosDemandas.Contains(c.Codigo) && c.CodigoEmpresa == codigoEmpresa && c.Status != StatusDemanda.Cancelada);
        }

        internal static IEspecificacao<Tarefa> CarregarTarefasPorCodigos(int codigoEmpresa, List<int> codigoTarefas)
        {
            // The task counterpart of the method above, with the same company and cancelled
            // checks.
            return new EspecificacaoDireta<Tarefa>(c => codigoTarefas.Contains(c.Codigo) && c.CodigoEmpresa == codigoEmpresa && c.Status != StatusTarefa.Cancelada);
        }
    }
}
