/*
 * Builds query filters over the sector, vehicle, alarm, dispute and occurrence entities. Each
 * method captures its arguments in a lambda over one entity type and returns it wrapped in an
 * EspecificacaoDireta, typed as IEspecificacao, so callers receive a filter object rather than
 * loaded data. Many predicates pair key matches with text flags such as Apagado "F" or Ativo "T".
 * Two methods build their filter step by step with the & operator on Especificacao, and one joins
 * per-code conditions with Compose and Expression.Or. The class is static and keeps no state, and
 * every call builds new specification objects, so lists and dates passed in must stay unchanged
 * until the filter is evaluated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Contexto.Setores.Entidades;
using Dominio.Geral.Especificacoes;
using System.Data;


namespace Dominio.Setores.Especificacao
{
    /// <summary>
    /// public static class SetoresEspecificacao
    /// </summary>
    public static class SetoresEspecificacao
    {
        /// <summary>
        /// Despite the name, keeps only rows whose Apagado is "F", the same predicate that
        /// CarregarSetoresNaoApagado builds.
        /// </summary>
        internal static IEspecificacao<Setor> CarregarTodosSetores()
        {
            return new EspecificacaoDireta<Setor>(s => s.Apagado.Equals("F"));
        }
        internal static IEspecificacao<Setor> CarregarSetoresNaoApagado()
        {
            return new EspecificacaoDireta<Setor>(d => d.Apagado.Equals("F"));
        }
        internal static IEspecificacao<Operacoes> CarregarOperacoes()
        {
            return new EspecificacaoDireta<Operacoes>(ms => ms.Apagado.Equals("F"));
        }
        internal static IEspecificacao<Dispositivos> CarregarDispositivo()
        {
            return new EspecificacaoDireta<Dispositivos>(x => x.Apagado.Equals("F"));
        }
        internal static IEspecificacao<PeriodoVisita> CarregarPeriodoVisita()
        {
            return new EspecificacaoDireta<PeriodoVisita>(tv => tv.Apagado.Equals("F"));
        }

        /// <summary>
        /// Matches on the key alone, with no Apagado check, so deleted sectors are returned too.
        /// </summary>
        internal static IEspecificacao<Setor> CarregarSetorPorCodigo(int codigoSetor)
        {
            return new EspecificacaoDireta<Setor>(x => x.Codigo == codigoSetor);
        }
        /// <summary>
        /// Uses nullable equality. When evaluated in memory, a null dtInicio matches rows whose
        /// DataExecucao is also null, and a set date must equal DataExecucao exactly, time of day
        /// included.
        /// </summary>
        internal static IEspecificacao<SetorAtivo> CarregaSetoresAtivos(DateTime? dtInicio)
        {
            return new EspecificacaoDireta<SetorAtivo>(s => s.DataExecucao == dtInicio);
        }
        internal static IEspecificacao<Contestacao> CarregarContestacao(int codigoContestacao)
        {
            return new EspecificacaoDireta<Contestacao>(c => c.Codigo == codigoContestacao);
        }
        internal static IEspecificacao<SetorAtivo> CarregarVeiculosPorSetor(int codigoSetor)
        {
            return new EspecificacaoDireta<SetorAtivo>(s => s.CodigoSetor == codigoSetor);
        }

        internal static IEspecificacao<SetorAreaCoordenada> CarregarCoordenadaPorArea(int codigoArea)
        {
            return new EspecificacaoDireta<SetorAreaCoordenada>(sr => sr.CodigoArea == codigoArea);
        }
        internal static IEspecificacao<VeiculoAlarme> CarregarAlarmePorCodigo(int codigoAlarme)
        {
            return new EspecificacaoDireta<VeiculoAlarme>(lt => lt.Codigo == codigoAlarme);
        }
        /// <summary>
        /// Overload of the no-argument CarregarTodosSetores that adds a match on Codigo to the
        /// Apagado "F" test.
        /// </summary>
        internal static IEspecificacao<Setor> CarregarTodosSetores(int codigoSetor)
        {
            return new EspecificacaoDireta<Setor>(s => s.Apagado.Equals("F") && s.Codigo == codigoSetor);
        }
        /// <summary>
        /// The list is captured by reference, so codes added or removed before the filter runs
        /// change what it matches. An empty list matches nothing.
        /// </summary>
        internal static IEspecificacao<Veiculo> CarregarPorListaVeiculos(List<int> codigoVeiculos)
        {
            return new EspecificacaoDireta<Veiculo>(v => codigoVeiculos.Contains(v.Codigo));
        }
        /// <summary>
        /// Same nullable exact-match rule as CarregaSetoresAtivos: a null dtInicio pairs only with
        /// a null DataExecucao when evaluated in memory.
        /// </summary>
        internal static IEspecificacao<SetorRealizado> CarregarSetoresRealizados(DateTime? dtInicio)
        {
            return new EspecificacaoDireta<SetorRealizado>(s => s.DataExecucao == dtInicio);
        }

        internal static IEspecificacao<Empresa> CarregarEmpresas()
        {
            return new EspecificacaoDireta<Empresa>(e => e.Apagado.Equals("F"));
        }
        /// <summary>
        /// The lower bound is inclusive. There is no upper bound, so every reading at or after date
        /// is kept.
        /// </summary>
        internal static IEspecificacao<VeiculoUltimaTrena> CarregarUltimaTrenaOnDate(DateTime date)
        {
            return new EspecificacaoDireta<VeiculoUltimaTrena>(s => s.DataHoraGMT >= date);
        }
        internal static IEspecificacao<EmpresaConfigTipoReferencia> CarregarConfigEmpresasTiposReferencias(int codigoConfigEmpresa)
        {
            return new EspecificacaoDireta<EmpresaConfigTipoReferencia>(x => x.CodigoEmpresaConfig == codigoConfigEmpresa);
        }
        internal static IEspecificacao<ContestacaoTrecho> CarregarContestacaoTrecho(int codigoContestacao)
        {
            return new EspecificacaoDireta<ContestacaoTrecho>(x => x.CodigoContestacao == codigoContestacao);
        }
        internal static IEspecificacao<Veiculo> CarregarVeiculoPorCodigoEmpresa(int codigoEmpresa)
        {
            return new EspecificacaoDireta<Veiculo>(x => x.CodigoEmpresa == codigoEmpresa);
        }
        internal static IEspecificacao<UsuarioGrupoSetor> CarregarUsuarioGrupoSetorPorUsuario(int codigoUsuario)
        {
            return new EspecificacaoDireta<UsuarioGrupoSetor>(s => s.CodigoUsuario == codigoUsuario);
        }
        /// <summary>
        /// data.Date truncates to midnight, so only rows whose DataHoraNaoExecucao is stored
        /// exactly at midnight of that day match. A row stamped 10:00 on the same day is left out.
        /// </summary>
        internal static IEspecificacao<SetoresDescumpridosAlarmes> CarregarSetoresDescumpridosAlarmes(int codigoSetor, DateTime data)
        {
            return new EspecificacaoDireta<SetoresDescumpridosAlarmes>(x => x.DataHoraNaoExecucao == data.Date && x.CodigoSetor == codigoSetor);
        }

        public static IEspecificacao<Motoristas> CarregarMotoristasPorCodigoEmpresa(int codigoEmpresa)
        {
            return new EspecificacaoDireta<Motoristas>(s => s.Apagado.Equals("F") && s.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<SetorManualColeta> CarregarSetorManualColetaPorCodigoSetorManual(int codigoSetorManual)
        {
            return new EspecificacaoDireta<SetorManualColeta>(s => s.Apagado.Equals("F") && s.CodigoSetorManual == codigoSetorManual);
        }

        public static IEspecificacao<MacroArvore> CarergarMacroArvorePorPosicao(int codigoMacro, string posicao)
        {
            return new EspecificacaoDireta<MacroArvore>(s => s.Apagado.Equals("F") && s.CodigoMacro == codigoMacro && s.Posicao == posicao);
        }
        /// <summary>
        /// All three conditions must hold: the sector code matches, the route is not deleted
        /// (Apagado "F") and it is active (Ativo "T").
        /// </summary>
        internal static IEspecificacao<SetorRota> CarregarRotasPorSetor(int codigoSetor)
        {
            return new EspecificacaoDireta<SetorRota>(sr => sr.CodigoSetor == codigoSetor && sr.Apagado.Equals("F") && sr.Ativo.Equals("T"));
        }
        /// <summary>
        /// Keeps links whose Removido is "F" and whose CodigoAvl is zero. No parameter narrows it
        /// further.
        /// </summary>
        internal static IEspecificacao<VeiculoDispositivo> CarregarVeiculosDispositivo()
        {
            return new EspecificacaoDireta<VeiculoDispositivo>(x => x.Removido.Equals("F") && x.CodigoAvl == 0);
        }
        internal static IEspecificacao<Justificativas> CarregarJustificativaTrechosPorCodigoVinculacao(int codigoVinculacaoJustTrechos)
        {
            return new EspecificacaoDireta<Justificativas>(lt => lt.CodigoVinculacao == codigoVinculacaoJustTrechos);
        }
        /// <summary>
        /// A row matches when its Status is in status, its vehicle is in codigoVeiculos and
        /// Estornado is "F". An empty list on either side matches nothing.
        /// </summary>
        internal static IEspecificacao<VeiculoAlarme> CarregarPorListaStatusPFAIECodigos(List<string> status, List<int> codigoVeiculos)
        {
            return new EspecificacaoDireta<VeiculoAlarme>(v => status.Contains(v.Status) && codigoVeiculos.Contains(v.CodigoVeiculo) && v.Estornado.Equals("F"));
        }
        internal static IEspecificacao<VeiculoAlarme> CarregarPorCodigoVeiculo(int codigoVeiculo)
        {
            return new EspecificacaoDireta<VeiculoAlarme>(v => v.CodigoVeiculo == codigoVeiculo && v.Estornado.Equals("F"));
        }

        /// <summary>
        /// Unlike CarregarRotasPorSetor, this one ignores Apagado and Ativo and returns every route
        /// of the sector.
        /// </summary>
        internal static IEspecificacao<SetorRota> CarregarSetorRotaPorCodigo(int codigoSetor)
        {
            return new EspecificacaoDireta<SetorRota>(s => s.CodigoSetor == codigoSetor);
        }

        internal static IEspecificacao<VeiculoAlarmeInfDin> CarregarInformacoesAdicionaisPorAlarme(int codigoAlarme)
        {
            return new EspecificacaoDireta<VeiculoAlarmeInfDin>(r => r.CodigoVeiculosAlarmes == codigoAlarme);
        }

        internal static IEspecificacao<TipoVeiculo> CarregarTipoVeiculoPorCodigo(int codigoTipo)
        {
            return new EspecificacaoDireta<TipoVeiculo>(tv => tv.Codigo == codigoTipo && tv.Apagado.Equals("F"));
        }

        /// <summary>
        /// Overload of the single-area CarregarCoordenadaPorArea. The enumerable is captured as
        /// given, so a deferred sequence is enumerated each time Contains runs.
        /// </summary>
        internal static IEspecificacao<SetorAreaCoordenada> CarregarCoordenadaPorArea(IEnumerable<int> enumerable)
        {
            return new EspecificacaoDireta<SetorAreaCoordenada>(tv => enumerable.Contains(tv.CodigoArea));
        }
        /// <summary>
        /// All four conditions must hold. Rows whose Processado is "D" are left out. dataExecucao
        /// is compared with nullable equality, so a null pairs only with a null DataExecucao when
        /// evaluated in memory.
        /// </summary>
        internal static IEspecificacao<SetorRealizado> CarregarSetorRealizadoVeiculo(int codigoVeiculo, int codigoSetor, DateTime? dataExecucao)
        {
            return new EspecificacaoDireta<SetorRealizado>(sr => sr.CodigoVeiculo == codigoVeiculo && sr.CodigoSetor == codigoSetor && sr.DataExecucao == dataExecucao && sr.Processado != "D");
        }
        internal static IEspecificacao<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            return new EspecificacaoDireta<VeiculoATelemetriaMotorista>(v => v.CodigoAlarme.Equals(codigoAlarme));
        }
        /// <summary>
        /// Compares Apagado with the TiposLogicos.False constant rather than a string literal.
        /// </summary>
        internal static IEspecificacao<SetorManual> CarregarSetorManualPorCodigoSetorRealizado(int codigo)
        {
            return new EspecificacaoDireta<SetorManual>(s => s.CodigoSetorRealizado == codigo && s.Apagado == Contexto.Setores.Tipos.TiposLogicos.False);
        }
        /// <summary>
        /// A null CodigoSetorRealizado is turned into 0. Such rows therefore match only when 0 is
        /// in the list. For example, with the list [0, 5], a row with a null code and one with code
        /// 5 both match.
        /// </summary>
        internal static IEspecificacao<SetorManual> CarregarSetorManualPorCodigosSetorRealizados(List<int> codigosSetoresRealizados)
        {
            return new EspecificacaoDireta<SetorManual>(s => codigosSetoresRealizados.Contains(s.CodigoSetorRealizado ?? 0) && s.Apagado == Contexto.Setores.Tipos.TiposLogicos.False);

        }

        internal static IEspecificacao<SetorManualApontamento> CarregarSetorManualApontamentoPorCodigoSetorManual(int codigo)
        {
            return new EspecificacaoDireta<SetorManualApontamento>(s => s.CodigoSetorManual == codigo && s.Apagado == Contexto.Setores.Tipos.TiposLogicos.False);
        }

        internal static IEspecificacao<EmpresaConfiguracao> CarregarConfiguracaoEmpresaPorCodigoEmpresa(int codigoEmpresa)
        {
            return new EspecificacaoDireta<EmpresaConfiguracao>(s => s.CodigoEmpresa == codigoEmpresa);
        }
        /// <summary>
        /// Both ends are inclusive. If dtAte is a midnight, disputes later that same day fall
        /// outside the range.
        /// </summary>
        internal static IEspecificacao<Contestacao> CarregarContestacaoPorData(DateTime dtDe, DateTime dtAte)
        {
            return new EspecificacaoDireta<Contestacao>(x => x.DataColeta <= dtAte && x.DataColeta >= dtDe);
        }
        /// <summary>
        /// Picks the predicate by whether a sector is given, so a missing code finds the rows with
        /// no sector instead of being compared as a value. In both branches rows whose Processado
        /// is "D" are excluded.
        /// </summary>
        internal static IEspecificacao<SetorRealizado> CarregarSetoresRealizadosCodigo(int? codigoSetor, DateTime dtExecucao)
        {
            if (codigoSetor.HasValue)
                return new EspecificacaoDireta<SetorRealizado>(s => s.CodigoSetor == codigoSetor && s.DataExecucao == dtExecucao && s.Processado != "D");
            else
                return new EspecificacaoDireta<SetorRealizado>(s => s.CodigoSetor == null && s.DataExecucao == dtExecucao && s.Processado != "D");
        }

        /// <summary>
        /// Several codes at once, and only rows whose Apagado is "F".
        /// </summary>
        internal static IEspecificacao<SetorManualColeta> CarregarSetoresManuaisColeta(List<int> codigosSetoresManuais)
        {
            return new EspecificacaoDireta<SetorManualColeta>(sr => codigosSetoresManuais.Contains(sr.CodigoSetorManual) && sr.Apagado.Equals("F"));
        }
        /// <summary>
        /// Matches route markers whose CodigoRota is the Codigo of any given route and whose Ativo
        /// is "T".
        /// </summary>
        internal static IEspecificacao<SetorRotaPacman> CarregarPacmansPorRotas(List<SetorRota> setoresRota)
        {
            // lista is a deferred projection over setoresRota, read only when the predicate runs,
            // so setoresRota must not change before then.
            var lista = setoresRota.Select(s => s.Codigo);
            return new EspecificacaoDireta<SetorRotaPacman>(sr => lista.Contains(sr.CodigoRota) && sr.Ativo.Equals("T"));
        }


        internal static IEspecificacao<Setor> CarregarSetores(List<int> codigosSetores)
        {
            return new EspecificacaoDireta<Setor>(x => codigosSetores.Contains(x.Codigo));
        }
        /// <summary>
        /// Starts from VerdadeiroEspecificacao and adds each condition with &amp;=. Dates left null
        /// add no bound. For example, with only dataFim set, the filter keeps the vehicle's history
        /// up to and including dataFim.
        /// </summary>
        internal static IEspecificacao<RastreamentoHistorico> CarregarHistoricoPorData(int codigoVeiculo, DateTime? dataInicio, DateTime? dataFim)
        {
            Especificacao<RastreamentoHistorico> exp = new VerdadeiroEspecificacao<RastreamentoHistorico>();

            exp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.CodigoVeiculo.Equals(codigoVeiculo));

            // The HasValue guard means the captured date is set. The ?? fallback only gives the
            // comparison a non-nullable DateTime.
            if (dataInicio.HasValue) exp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHora >= (dataInicio ?? DateTime.MinValue));
            if (dataFim.HasValue) exp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHora <= (dataFim ?? DateTime.MaxValue));


            return exp;
        }
        /// <summary>
        /// Each weekday chooses its own flag column ("T" for that day). A null diaSemana falls to
        /// the default branch, which keeps every agenda whose Apagado is "F", whatever its days.
        /// </summary>
        internal static IEspecificacao<PeriodoVisitaAgenda> CarregarPeriodoVisitaAgenda(DayOfWeek? diaSemana)
        {
            switch (diaSemana)
            {
                case DayOfWeek.Friday:
                    return new EspecificacaoDireta<PeriodoVisitaAgenda>(x => x.Apagado.Equals("F") && x.Sexta.Equals("T"));
                case DayOfWeek.Monday:
                    return new EspecificacaoDireta<PeriodoVisitaAgenda>(x => x.Apagado.Equals("F") && x.Segunda.Equals("T"));
                case DayOfWeek.Saturday:
                    return new EspecificacaoDireta<PeriodoVisitaAgenda>(x => x.Apagado.Equals("F") && x.Sabado.Equals("T"));
                case DayOfWeek.Sunday:
                    return new EspecificacaoDireta<PeriodoVisitaAgenda>(x => x.Apagado.Equals("F") && x.Domingo.Equals("T"));
                case DayOfWeek.Thursday:
                    return new EspecificacaoDireta<PeriodoVisitaAgenda>(x => x.Apagado.Equals("F") && x.Quinta.Equals("T"));
                case DayOfWeek.Tuesday:
                    return new EspecificacaoDireta<PeriodoVisitaAgenda>(x => x.Apagado.Equals("F") && x.Terca.Equals("T"));
                case DayOfWeek.Wednesday:
                    return new EspecificacaoDireta<PeriodoVisitaAgenda>(x => x.Apagado.Equals("F") && x.Quarta.Equals("T"));
                default:
                    return new EspecificacaoDireta<PeriodoVisitaAgenda>(x => x.Apagado.Equals("F"));
            }
        }
        /// <summary>
        /// Yields RegraOrigem equal to regraOrigem AND CodigoVinculacao equal to any listed code.
        /// For the list [3, 7] the second part is CodigoVinculacao == 3 OR CodigoVinculacao == 7.
        /// </summary>
        internal static IEspecificacao<Justificativas> CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, List<int> listaVinculacaoJustificativa)
        {
            // Starts null so the first code can seed the chain. With an empty list no clause is
            // built and lambda is still null when passed on.
            Expression<Func<Justificativas, bool>> lambda = null;
            Especificacao<Justificativas> exp = new EspecificacaoDireta<Justificativas>(lt => lt.RegraOrigem.Equals(regraOrigem));

            foreach (var item in listaVinculacaoJustificativa)
            {
                // Each appended lambda captures its own copy of the current code.
                var item1 = item;
                if (lambda == null)
                    lambda = lt => lt.CodigoVinculacao.Equals(item1);
                else
                    lambda = lambda.Compose(lt => lt.CodigoVinculacao.Equals(item1), Expression.Or);
            }

            // The & joins the OR chain to the RegraOrigem condition as a single AND.
            exp &= new EspecificacaoDireta<Justificativas>(lambda);

            return exp;
        }
        internal static IEspecificacao<Contestacao> CarregarContestacaoPorDataECodigoSetor(int codigoSetor, DateTime data)
        {
            var dtDe = data.Date;
            // The window runs from midnight up to, but not including, the next midnight. For
            // 2020-03-10 14:30 it is 2020-03-10 00:00 to before 2020-03-11 00:00.
            var dtAte = data.Date.AddDays(1);
            return new EspecificacaoDireta<Contestacao>(x => x.CodigoSetor == codigoSetor && x.DataColeta < dtAte && x.DataColeta >= dtDe);
        }

        /// <summary>
        /// Both bounds are exclusive and span one day either side. For day D at 14:30, dataIni is
        /// D−1 00:00 and dataFim is D+1 00:00. An occurrence exactly at D−1 00:00 is dropped, while
        /// D−1 00:01 through the end of D are kept.
        /// </summary>
        internal static IEspecificacao<OcorrenciaPacman> CarregarJustificativaPorTrecho(int codigoTrecho, DateTime data, int codigoSetor)
        {
            var dataIni = data.Date.AddDays(-1);
            var dataFim = data.Date.AddDays(1);
            // Filters through the Ocorrencia navigation for sector and date, and on the row itself
            // for the stretch code.
            return new EspecificacaoDireta<OcorrenciaPacman>(x => x.Ocorrencia.CodigoSetor == codigoSetor && x.Ocorrencia.DataOcorrencia > dataIni && x.Ocorrencia.DataOcorrencia < dataFim && x.CodigoTrecho == codigoTrecho);
        }
        internal static IEspecificacao<ContestacaoJustificativa> CarregarJustificativaContestacaoSetor(int codigoSetor, DateTime dataColeta)
        {
            // Same day window as the dispute filters: midnight up to the next midnight. Only
            // justifications that are not deleted are kept.
            var dataInicial = dataColeta.Date;
            var dataFinal = dataColeta.Date.AddDays(1);

            return new EspecificacaoDireta<ContestacaoJustificativa>(j => j.Apagado == Contexto.Setores.Tipos.TiposLogicos.False && j.CodigoSetor == codigoSetor && j.DataColeta >= dataInicial && j.DataColeta < dataFinal);
        }
        /// <summary>
        /// The time is dropped from data, so DataCumprimento must be stored at midnight to match.
        /// </summary>
        internal static IEspecificacao<SetorCumprimento> CarregarSetoresCumprimentos(int codigoSetor, DateTime data)
        {
            var dataCumprimento = data.Date;
            return new EspecificacaoDireta<SetorCumprimento>(x => x.CodigoSetor == codigoSetor && x.DataCumprimento == dataCumprimento);
        }
        /// <summary>
        /// Matches routes by their own Codigo, not by sector, and with no Apagado or Ativo check.
        /// </summary>
        internal static IEspecificacao<SetorRota> CarregarRotas(List<int> codigosRotas)
        {
            return new EspecificacaoDireta<SetorRota>(x => codigosRotas.Contains(x.Codigo));
        }


        /// <summary>
        /// Keeps every reference area whose Apagado is "F", with no other condition.
        /// </summary>
        public static IEspecificacao<ReferenciaArea> CarregarReferenciasAreas()
        {
            return new EspecificacaoDireta<ReferenciaArea>(r => r.Apagado.Equals("F"));
        }

        public static IEspecificacao<ClienteArea> CarregarClientesAreas()
        {
            return new EspecificacaoDireta<ClienteArea>(c => c.Apagado.Equals("F"));
        }
        public static IEspecificacao<SetorArea> CarregarAreaSetores(int codigoSetor)
        {
            return new EspecificacaoDireta<SetorArea>(s => s.CodigoSetor == codigoSetor);
        }
        public static IEspecificacao<MacroSetorCoordenada> CarregarMacroSetorCoordenadas(int codigoMacroSetor)
        {
            return new EspecificacaoDireta<MacroSetorCoordenada>(m => m.CodigoMacroSetor == codigoMacroSetor);
        }
        /// <summary>
        /// Both codes must match. A vehicle with several executed entries for the same fulfilment
        /// returns all of them.
        /// </summary>
        public static IEspecificacao<SetorRealizado> CarregarSetorRealizadoPorSetorCumprimento(int codigoSetorCumprimento, int codigoVeiculo)
        {
            return new EspecificacaoDireta<SetorRealizado>(x => x.CodigoSetorCumprimento == codigoSetorCumprimento && x.CodigoVeiculo == codigoVeiculo);
        }
        /// <summary>
        /// The date bounds are inclusive nullable comparisons. When evaluated in memory, a null
        /// bound makes the comparison false, so a null dataInicio or dataFim matches nothing.
        /// </summary>
        public static IEspecificacao<OcorrenciaNavegador> CarregarOcorrenciasNavegador(int codigoSetor, DateTime? dataInicio, DateTime? dataFim)
        {
            return new EspecificacaoDireta<OcorrenciaNavegador>(x => x.CodigoSetor == codigoSetor && x.DataOcorrencia >= dataInicio && x.DataOcorrencia <= dataFim);
        }

        /// <summary>
        /// Exact equality including time of day, unlike the windowed dispute filters. A data with a
        /// time set only matches occurrences stamped at that same instant.
        /// </summary>
        internal static IEspecificacao<Ocorrencia> CarregarOcorrenciaPorSetorEData(int codigoSetor, DateTime data)
        {
            return new EspecificacaoDireta<Ocorrencia>(x => x.CodigoSetor == codigoSetor && x.DataOcorrencia == data);
        }
        /// <summary>
        /// Matches on the fulfilment code alone, with no sector or date condition.
        /// </summary>
        internal static IEspecificacao<Ocorrencia> CarregarOcorrenciaPorSetorCumprimento(int codigoSetorCumprimento)
        {
            return new EspecificacaoDireta<Ocorrencia>(x => x.CodigoSetorCumprimento == codigoSetorCumprimento);
        }
    }
}
