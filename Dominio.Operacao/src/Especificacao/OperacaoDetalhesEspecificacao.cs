/*
 * Builds query filters for the operation domain. Most methods return a specification that wraps a
 * lambda over one entity type (line tables, terminals, alarms, tracking history, crew,
 * justifications, links, stops), often starting from VerdadeiroEspecificacao and adding conditions
 * with & or |. CarregarPontosPorCodigo composes its query directly over the IQueryable sources it
 * is given. PrimeiroCorteLinhasTabelasPorFiltroUsuario and CarregarContadoresDeAlarmes also
 * execute their queries and return materialized results. No method keeps state, so they can be
 * called in any order.
 */
using Dominio.Comum.ObjetoValor;
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.Operacao.ObjetoValor;
// *** dados
using Contexto.Operacao.Entidades;
using Dominio.Geral.Especificacoes;
using Dominio.Operacao.Enumeradores;


namespace Dominio.Operacao.Especificacao
{
    public static class OperacaoDetalhesEspecificacao
    {

        /// <summary>
        /// Each of the next four methods matches one row of its entity by its Codigo key.
        /// </summary>
        public static IEspecificacao<LinhaTabela> CarregarPorCodigo(int codigo)
        {
            return new EspecificacaoDireta<LinhaTabela>(lt => lt.Codigo == codigo);
        }

        public static IEspecificacao<VeiculoAlarme> CarregarAlarmePorCodigo(int codigoAlarme)
        {
            return new EspecificacaoDireta<VeiculoAlarme>(lt => lt.Codigo == codigoAlarme);
        }

        public static IEspecificacao<LinhaTerminal> CarregarLinhaTerminalPorCodigo(int codigoLinhaTerminal)
        {
            return new EspecificacaoDireta<LinhaTerminal>(lt => lt.Codigo == codigoLinhaTerminal);
        }

        public static IEspecificacao<Veiculo> CarregarVeiculoPorCodigo(int codigoVeiculo)
        {
            return new EspecificacaoDireta<Veiculo>(lt => lt.Codigo == codigoVeiculo);
        }

        /// <summary>
        /// The result matches every terminal whose CodigoLinhasTabelas equals the argument. It is
        /// built by adding that condition with &amp; to the VerdadeiroEspecificacao start.
        /// </summary>
        public static IEspecificacao<LinhaTerminal> CarregarTerminaisPorCodigoFcv(int codigoLinhaTabela)
        {
            Especificacao<LinhaTerminal> esp = new VerdadeiroEspecificacao<LinhaTerminal>();
            esp &= new EspecificacaoDireta<LinhaTerminal>(t => t.CodigoLinhasTabelas == codigoLinhaTabela);
            return esp;
        }

        /// <summary>
        /// Returns null when veiculoAlarme is null, so callers must handle a null specification.
        /// Otherwise the base condition is the line table, and it is narrowed by the alarm time
        /// when the occurrence terminal code is 0. When RegraOrigem is 8, a second branch for one
        /// specific terminal may be added with |.
        /// </summary>
        public static IEspecificacao<LinhaTerminal> CarregarPorCodigoLinhaTabelaEAlarme(int codigoLinhaTabela, VeiculoAlarme veiculoAlarme)
        {
            Especificacao<LinhaTerminal> esp = null;

            if (veiculoAlarme != null)
            {
                esp = new EspecificacaoDireta<LinhaTerminal>(t => t.CodigoLinhasTabelas == codigoLinhaTabela);

                // Reads CodigoRegistroTerminalOcorrenc.Value, so the alarm must carry an
                // occurrence terminal code. With 0, the only terminals kept are those whose
                // ChegadaRealizada is at or after DataHoraAlarme and whose SaidaRealizada is at or
                // before it.
                if (veiculoAlarme.CodigoRegistroTerminalOcorrenc.Value == 0)
                    esp &= new EspecificacaoDireta<LinhaTerminal>(t => t.ChegadaRealizada >= veiculoAlarme.DataHoraAlarme && t.SaidaRealizada <= veiculoAlarme.DataHoraAlarme);
            }

            if (veiculoAlarme == null)
                return null;

            // RegraOrigem must have a value here because .Value is read. The extra branch needs at
            // least two dynamic-info entries, and the second one must parse as an int, otherwise
            // int.Parse throws.
            if (veiculoAlarme.RegraOrigem.Value.Equals(8) && veiculoAlarme.VeiculosAlarmesInfDin != null)
            {
                if (veiculoAlarme.VeiculosAlarmesInfDin.Count > 1)
                {
                    var infs = veiculoAlarme.VeiculosAlarmesInfDin.Select(i => i.Informacao).ToArray();
                    // Worked trace: with infs = ["12","15"] and CodigoRegistroTerminal = 12, 15
                    // differs from 12 and "15" differs from "12", so idx is 15. The result then
                    // also matches terminal 15 of the same line table. The check at 67 compares
                    // text, so "05" and "5" count as different.
                    if (int.Parse(infs[1]) != veiculoAlarme.CodigoRegistroTerminal.Value)
                    {
                        if (!infs[1].Equals(infs[0]))
                        {
                            var idx = int.Parse(infs[1]);

                            if (idx > -1)
                                esp |= new EspecificacaoDireta<LinhaTerminal>(t => t.CodigoLinhasTabelas == codigoLinhaTabela && t.Codigo == idx);
                        }
                    }
                }
            }

            return esp;
        }

        /// <summary>
        /// Keeps only the line's links that are not deleted (Apagado "F") and are active (Ativo
        /// "T").
        /// </summary>
        public static IEspecificacao<LinhaEnlace> CarregarPorCodigoLinhaFcv(int codigoLinha)
        {
            return new EspecificacaoDireta<LinhaEnlace>(t => t.CodigoLinha == codigoLinha && t.Apagado.Equals("F") && t.Ativo.Equals("T"));
        }

        /// <summary>
        /// Matches terminals that belong to both the given line table and the given
        /// CodigoGrupoEntidade.
        /// </summary>
        public static IEspecificacao<LinhaTerminal> CarregarPorCodigoLinhaFcvECodigoGrupo(int codigoLinhaTabela, int codGrupoEntidade)
        {
            Especificacao<LinhaTerminal> esp = new VerdadeiroEspecificacao<LinhaTerminal>();
            esp &= new EspecificacaoDireta<LinhaTerminal>(t => t.CodigoLinhasTabelas == codigoLinhaTabela);
            esp &= new EspecificacaoDireta<LinhaTerminal>(t => t.CodigoGrupoEntidade == codGrupoEntidade);
            return esp;
        }

        /// <summary>
        /// Each date bound is optional and inclusive, and a null bound adds no condition. For
        /// example, with only dtDe set, every record of the vehicle from dtDe onward matches.
        /// </summary>
        public static IEspecificacao<RastreamentoHistorico> CarregarHistoricoPorData(int codigoVeiculo, DateTime? dtDe, DateTime? dtAte)
        {
            Especificacao<RastreamentoHistorico> esp = new VerdadeiroEspecificacao<RastreamentoHistorico>();
            esp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.CodigoVeiculo.Equals(codigoVeiculo));

            if (dtDe.HasValue)
                esp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHora >= (dtDe ?? DateTime.MinValue));

            if (dtAte.HasValue)
                esp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHora <= (dtAte ?? DateTime.MaxValue));

            return esp;
        }

        public static IEspecificacao<LinhaCobrador> CarregarCobradoresPorLinhasTabelas(int codLinhasTabelas)
        {
            return new EspecificacaoDireta<LinhaCobrador>(lm => lm.CodigoLinhasTabela.Equals(codLinhasTabelas));
        }

        /// <summary>
        /// Matches every record of the vehicle at or before data. The specification itself does not
        /// narrow the result to a single record.
        /// </summary>
        public static IEspecificacao<RastreamentoHistorico> CarregarUltimoHistoricoVeiculoData(int codigoVeiculo, DateTime data)
        {
            return new EspecificacaoDireta<RastreamentoHistorico>(rh => rh.CodigoVeiculo == codigoVeiculo && rh.DataHora <= data);
        }

        /// <summary>
        /// The crew entry must cover the whole window. A shift from 06:00 to 14:00 matches a window
        /// from 07:00 to 13:00, but not one from 05:00 to 13:00, because Entrada 06:00 is later
        /// than 05:00.
        /// </summary>
        public static IEspecificacao<LinhaCobrador> CarregarCobradoresPorLinhasTabelasHorario(int codLinhasTabelas, DateTime horaEntrada, DateTime horaSaida)
        {
            return new EspecificacaoDireta<LinhaCobrador>(lm =>
                lm.CodigoLinhasTabela.Equals(codLinhasTabelas) &&
                lm.Entrada <= horaEntrada &&
                lm.Saida >= horaSaida);
        }

        public static IEspecificacao<LinhaMotorista> CarregarMotoristasPorLinhasTabelas(int codLinhasTabelas)
        {
            return new EspecificacaoDireta<LinhaMotorista>(lm => lm.CodigoLinhasTabela.Equals(codLinhasTabelas));
        }

        /// <summary>
        /// Uses the same whole-window rule as the collectors' version above, applied to drivers.
        /// </summary>
        public static IEspecificacao<LinhaMotorista> CarregarMotoristasPorLinhasTabelasHorario(int codLinhasTabelas, DateTime horaEntrada, DateTime horaSaida)
        {
            return new EspecificacaoDireta<LinhaMotorista>(lm =>
                lm.CodigoLinhasTabela.Equals(codLinhasTabelas) &&
                lm.Entrada <= horaEntrada &&
                lm.Saida >= horaSaida);
        }

        /// <summary>
        /// The result is only the CodigoVinculacao equality on the line below.
        /// </summary>
        public static IEspecificacao<Justificativas> CarregarPorVinculacao(int codigoVinculacao)
        {
            Especificacao<Justificativas> esp = new VerdadeiroEspecificacao<Justificativas>();
            esp = new EspecificacaoDireta<Justificativas>(j => j.CodigoVinculacao.Equals(codigoVinculacao));
            return esp;
        }

        public static IEspecificacao<Justificativas> CarregarPorRegraOrigem(string regraOrigem)
        {
            Especificacao<Justificativas> esp = new VerdadeiroEspecificacao<Justificativas>();
            esp = new EspecificacaoDireta<Justificativas>(j => j.RegraOrigem.Equals(regraOrigem));
            return esp;
        }

        /// <summary>
        /// A negative codigoOperacao, such as -1, means any operation. With (10, 3), only periods
        /// of vehicle 10 in operation 3 match; with (10, -1), every period of vehicle 10 matches.
        /// </summary>
        public static IEspecificacao<Periodo> CarregarPeriodosPorVeiculo(int codigoVeiculo, int codigoOperacao)
        {
            Especificacao<Periodo> esp = new VerdadeiroEspecificacao<Periodo>();
            if (codigoOperacao > -1)
                esp = new EspecificacaoDireta<Periodo>(p => p.CodigoVeiculo == codigoVeiculo && p.CodigoOperacoes == codigoOperacao);
            else
                esp = new EspecificacaoDireta<Periodo>(p => p.CodigoVeiculo == codigoVeiculo);
            return esp;
        }


        /// <summary>
        /// Matches bus events whose ComboioFinalizacaoBus flag is "T".
        /// </summary>
        public static IEspecificacao<AlarmesEventoBus> CarregarEventoBusComboioFinalizacao()
        {
            Especificacao<AlarmesEventoBus> esp = new VerdadeiroEspecificacao<AlarmesEventoBus>();
            esp = new EspecificacaoDireta<AlarmesEventoBus>(p => p.ComboioFinalizacaoBus.Equals("T"));

            return esp;
        }

        /// <summary>
        /// Matches the alarms whose CodigoAlarmePai points to the given alarm.
        /// </summary>
        public static IEspecificacao<VeiculoAlarme> CarregarAlarmesFilhos(int codigoAlarmePai)
        {
            return new EspecificacaoDireta<VeiculoAlarme>(va => va.CodigoAlarmePai == codigoAlarmePai);
        }

        /// <summary>
        /// Compares the alarm's CodigoLinha with the FCV code.
        /// </summary>
        public static IEspecificacao<AlarmesMotorista> CarregarAlarmeMotoristaPorFCV(int codigoFCV)
        {
            return new EspecificacaoDireta<AlarmesMotorista>(am => am.CodigoLinha.Equals(codigoFCV));
        }

        public static IEspecificacao<VeiculoAlarmeInfDin> CarregarVeiculosAlarmesInfDinPorCodigoAlarme(int codigoVeiculoAlarme)
        {
            Especificacao<VeiculoAlarmeInfDin> esp = new VerdadeiroEspecificacao<VeiculoAlarmeInfDin>();
            esp = new EspecificacaoDireta<VeiculoAlarmeInfDin>(id => id.CodigoVeiculosAlarmes.Value == codigoVeiculoAlarme);
            return esp;
        }
        /// <summary>
        /// Matches the terminal corrections whose CodigoLinhasTabelas equals the FCV code.
        /// </summary>
        public static IEspecificacao<CorrecaoLinhaTerminal> CarregarCorrecoesTerminaisPorFCV(int codigoFCV)
        {
            return new EspecificacaoDireta<CorrecaoLinhaTerminal>(ct => ct.CodigoLinhasTabelas.Equals(codigoFCV));
        }

        /// <summary>
        /// Builds RegraOrigem AND (CodigoVinculacao equals any listed code). With the list [3, 7],
        /// the predicate is CodigoVinculacao == 3, joined through Compose with Expression.Or to
        /// CodigoVinculacao == 7. With an empty list, predicate is still null when it is passed to
        /// EspecificacaoDireta, so the list should hold at least one code.
        /// </summary>
        public static IEspecificacao<Justificativas> CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, List<int> listaVinculacaoJustificativa)
        {
            System.Linq.Expressions.Expression<Func<Justificativas, bool>> predicate = null;
            Especificacao<Justificativas> esp = new VerdadeiroEspecificacao<Justificativas>();
            esp = new EspecificacaoDireta<Justificativas>(lt => lt.RegraOrigem.Equals(regraOrigem));
            //Modelo da condição OR
            foreach (var chave in listaVinculacaoJustificativa)
            {
                // The first code starts the chain, and each later code is joined to it through
                // Compose with Expression.Or.
                if (predicate == null)
                    predicate = lt => lt.CodigoVinculacao.Equals(chave);
                else
                    predicate = predicate.Compose(lt => lt.CodigoVinculacao.Equals(chave), System.Linq.Expressions.Expression.Or);
            }

            esp &= new EspecificacaoDireta<Justificativas>(predicate);
            return esp;
        }

        /// <summary>
        /// Matches alarms whose RegraOrigem is 8, 9, 23 or 18. Rule 8 is also the case that
        /// CarregarPorCodigoLinhaTabelaEAlarme handles specially.
        /// </summary>
        public static IEspecificacao<VeiculoAlarme> AlarmeRecalculoViagens()
        {
            return new EspecificacaoDireta<VeiculoAlarme>(va => va.RegraOrigem.Equals(8) || va.RegraOrigem.Equals(9)
                                                        || va.RegraOrigem.Equals(23) || va.RegraOrigem.Equals(18));
        }

        /// <summary>
        /// With an empty list, no code filter is added, so every non-deleted link matches. Unlike
        /// CarregarPorCodigoLinhaFcv, the Ativo flag is not checked here.
        /// </summary>
        public static IEspecificacao<LinhaEnlace> CarregarPorCodigosLinhasFcv(List<int> codigosLinhas)
        {
            Especificacao<LinhaEnlace> esp = new VerdadeiroEspecificacao<LinhaEnlace>();

            // The codes are ORed, so a row matches when its CodigoLinha equals any code in the list.
            Especificacao<LinhaEnlace> filtroCodigos = null;
            foreach (var codigoLinha in codigosLinhas)
            {
                Especificacao<LinhaEnlace> porCodigo = new EspecificacaoDireta<LinhaEnlace>(t => t.CodigoLinha == codigoLinha);
                // The chain starts from the first code's specification instead of esp, so the |
                // chain contains only the code conditions. It is joined to esp with & afterwards.
                filtroCodigos = filtroCodigos == null ? porCodigo : filtroCodigos | porCodigo;
            }

            if (filtroCodigos != null)
                esp &= filtroCodigos;

            esp &= new EspecificacaoDireta<LinhaEnlace>(t => t.Apagado.Equals("F"));

            return esp;
        }

        /// <summary>
        /// Same condition as CarregarPorCodigoLinhaFcvTeste: the line code matches and the link is
        /// not deleted (Apagado "F").
        /// </summary>
        public static IEspecificacao<LinhaEnlace> CarregarPlanejamentoPorCodigoLinha(int codigoLinha)
        {
            Especificacao<LinhaEnlace> esp = new VerdadeiroEspecificacao<LinhaEnlace>();
            esp &= new EspecificacaoDireta<LinhaEnlace>(t => t.CodigoLinha.Equals(codigoLinha) && t.Apagado.Equals("F"));

            return esp;
        }

        /// <summary>
        /// Matches the stop rows whose CodigoEnlace appears in the given list.
        /// </summary>
        public static IEspecificacao<LinhaEnlacePontoOnibus> CarregarPTOPorEnlaces(List<int> codigosEnlaces)
        {
            return new EspecificacaoDireta<LinhaEnlacePontoOnibus>(t => codigosEnlaces.Contains(t.CodigoEnlace));
        }

        /// <summary>
        /// Joins stop-passage rows to their terminals by terminal code. It keeps the rows of the
        /// given FCV and stop link and projects them into LinhaTerminalPontoOnibusOP. The query is
        /// composed over the IQueryable sources.
        /// </summary>
        public static IEnumerable<LinhaTerminalPontoOnibusOP> CarregarPontosPorCodigo(int codigoPontoOnibus, int codigoFCv, IQueryable<LinhaTabela> linhaTabela, IQueryable<LinhaTerminalPontoOnibus> linhaTerminalPontoOnibus, IQueryable<LinhaTerminal> linhaTerminal)
        {
            return linhaTerminalPontoOnibus.Join(linhaTerminal,
                tp => tp.CodigoLinhaTerminal,
                terminal => terminal.Codigo,
                (tp, terminal) => new { tp, terminal })
                .Where(h => h.terminal.CodigoLinhasTabelas == codigoFCv && h.tp.CodigoLinhaEnlacePontoOnibus == codigoPontoOnibus)
            .Select(h => new LinhaTerminalPontoOnibusOP
            {
                Codigo = h.tp.Codigo,
                RFIDs = h.tp.RFIDs,
                CodigoLinhaEnlacePontoOnibus = h.tp.CodigoLinhaEnlacePontoOnibus,
                CodigoLinhaTerminal = h.tp.CodigoLinhaTerminal,
                DataHoraRealizadaParada = h.tp.DataHoraRealizadaParada,
                DataHoraRealizadaPassagem = h.tp.DataHoraRealizadaPassagem
            });
        }

        /// <summary>
        /// Matches the RFID readings recorded for one terminal.
        /// </summary>
        public static Especificacao<LinhaTerminalPontoOnibusRFID> CarregarBatidasRFIDPorTerminal(int codigoTerminal)
        {
            return new EspecificacaoDireta<LinhaTerminalPontoOnibusRFID>(t => t.CodigoLinhaTerminal == codigoTerminal);
        }

        /// <summary>
        /// Matches the last-position rows of one vehicle.
        /// </summary>
        public static Especificacao<VeiculoUltimaPosicao> CarregarVeiculoUltimaPosicaoPorCodigoVeiculo(int codigoVeiculo)
        {
            return new EspecificacaoDireta<VeiculoUltimaPosicao>(t => t.CodigoVeiculo == codigoVeiculo);
        }

        /// <summary>
        /// Both comparisons are strict, so a record exactly at dataBusca is never returned.
        /// Posterior selects later records, and any other condition value selects earlier ones.
        /// </summary>
        public static IEspecificacao<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico)
        {
            Especificacao<RastreamentoHistorico> esp = new VerdadeiroEspecificacao<RastreamentoHistorico>();
            esp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.CodigoVeiculo.Equals(codigoVeiculo));

            if (condicaoBuscaHistorico.Equals(CondicaoBuscaHistorico.Posterior))
                esp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHora > dataBusca);
            else
                esp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHora < dataBusca);

            return esp;
        }

        public static IEspecificacao<LinhaEnlace> CarregarPorCodigoLinhaFcvTeste(int codigoLinha)
        {
            return new EspecificacaoDireta<LinhaEnlace>(t => t.CodigoLinha == codigoLinha && t.Apagado.Equals("F"));
        }

        /// <summary>
        /// Codes of the finished FCVs (realized end set) of the filter's day (DataHora, else today)
        /// whose vehicle the user sees in the company, narrowed by each filter the user filled in,
        /// ordered by realized end. Cancelled FCVs count only when EstadosFCVFinalizada asks for
        /// Anulada.
        /// </summary>
        public static IQueryable<int> PrimeiroCorteLinhasTabelasPorFiltroUsuario(FiltroUsuario filtro, IQueryable<LinhaTabela> linhasTabelas, IQueryable<VeiculoAlarme> veiculosAlarmes,
            IQueryable<LinhaTerminal> linhasTerminais, IQueryable<LinhaTabelaVeiculo> linhasTabelasVeiculos, IQueryable<LinhaMotorista> linhasMotoristas,
            IQueryable<VeiculosUsuario> veiculosUsuario, IQueryable<Veiculo> veiculos, int codigoEmpresa)
        {
            // Splits a comma list, trims each part and drops empty parts. " 5, ,7" gives
            // ["5","7"], and null or blank text gives an empty list. Lists later passed to
            // int.Parse throw FormatException on any non-numeric entry.
            Func<string, List<string>> lista = texto => string.IsNullOrWhiteSpace(texto) ? new List<string>() : texto.Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).ToList();

            // The day window is half-open, from midnight of the chosen day up to, but not
            // including, midnight of the next day.
            var dia = (filtro.DataHora ?? DateTime.Now).Date;
            var diaSeguinte = dia.AddDays(1);
            // No states given, or Valida among them, admits non-cancelled FCVs ("F"). Anulada
            // admits cancelled ones ("T"). States containing neither value leave cancelados empty,
            // and then no FCV matches.
            var estados = lista(filtro.EstadosFCVFinalizada).Select(int.Parse).ToList();
            var cancelados = new List<string>();
            if (!estados.Any() || estados.Contains((int)EstadosFCVFinalizada.Valida)) cancelados.Add("F");
            if (estados.Contains((int)EstadosFCVFinalizada.Anulada)) cancelados.Add("T");

            // Allowed vehicles are the user's vehicles that belong to codigoEmpresa. The Veiculos
            // filter only intersects this set, so it cannot add a vehicle the user does not see.
            var veiculosPermitidos = veiculosUsuario.Where(vu => vu.CodigoUsuario == filtro.CodigoUsuario).Select(vu => vu.CodigoVeiculo)
                .Where(c => veiculos.Any(v => v.Codigo == c && v.CodigoEmpresa == codigoEmpresa));
            var codigosVeiculos = lista(filtro.Veiculos).Select(int.Parse).ToList();
            if (codigosVeiculos.Any())
                veiculosPermitidos = veiculosPermitidos.Where(c => codigosVeiculos.Contains(c));

            // An FCV passes if at least one of its linked vehicles is allowed.
            var consulta = linhasTabelas.Where(lt => lt.DataHoraFimRealizado != null && cancelados.Contains(lt.Cancelado) && lt.DataExecucao >= dia && lt.DataExecucao < diaSeguinte)
                .Where(lt => linhasTabelasVeiculos.Any(ltv => ltv.CodigoLinhaTabela == lt.Codigo && veiculosPermitidos.Contains(ltv.CodigoVeiculo)));

            var linhas = lista(filtro.Linhas);
            if (linhas.Any())
                consulta = consulta.Where(lt => linhas.Contains(lt.IdentificadorLinha));

            // Terminal codes are matched against CodigoGrupoEntidade of any terminal of the FCV.
            var terminais = lista(filtro.Terminais).Select(int.Parse).ToList();
            if (terminais.Any())
                consulta = consulta.Where(lt => linhasTerminais.Any(t => t.CodigoLinhasTabelas == lt.Codigo && terminais.Contains(t.CodigoGrupoEntidade)));

            var linhasOrigens = lista(filtro.LinhasOrigens);
            if (linhasOrigens.Any())
                consulta = consulta.Where(lt => linhasTerminais.Any(t => t.CodigoLinhasTabelas == lt.Codigo && linhasOrigens.Contains(t.IdentificadorLinha)));

            // Terminals without an operation never satisfy the operations filter.
            var operacoes = lista(filtro.Operacoes).Select(int.Parse).ToList();
            if (operacoes.Any())
                consulta = consulta.Where(lt => linhasTerminais.Any(t => t.CodigoLinhasTabelas == lt.Codigo && t.CodigoOperacao.HasValue && operacoes.Contains(t.CodigoOperacao.Value)));

            var motoristas = lista(filtro.Motoristas);
            if (motoristas.Any())
                consulta = consulta.Where(lt => linhasMotoristas.Any(m => m.CodigoLinhasTabela == lt.Codigo && motoristas.Contains(m.Matricula)));

            var interno = (int)MsgOrigemRegra.Interno;
            // Alarms that are reversed, have status R or D, or come from the internal rule are
            // ignored by both alarm filters below.
            var alarmesValidos = veiculosAlarmes.Where(va => va.Estornado == "F" && va.Status != "R" && va.Status != "D" && va.RegraOrigem != interno);

            var tiposAlarmes = lista(filtro.TiposAlarmes).Select(int.Parse).ToList();
            if (tiposAlarmes.Any())
                consulta = consulta.Where(lt => alarmesValidos.Any(va => va.CodigoLinha == lt.Codigo && va.RegraOrigem.HasValue && tiposAlarmes.Contains(va.RegraOrigem.Value)));

            FiltroStatusAlarmes statusAlarme;
            // Enum.TryParse accepts a name or a number. Unparseable text adds no filter, and a
            // number that matches none of the branches below also adds none.
            if (!string.IsNullOrWhiteSpace(filtro.StatusAlarme) && Enum.TryParse(filtro.StatusAlarme, out statusAlarme))
            {
                if (statusAlarme.Equals(FiltroStatusAlarmes.ComAlarmes))
                    consulta = consulta.Where(lt => alarmesValidos.Any(va => va.CodigoLinha == lt.Codigo));
                else if (statusAlarme.Equals(FiltroStatusAlarmes.SemAlarmes))
                    consulta = consulta.Where(lt => !alarmesValidos.Any(va => va.CodigoLinha == lt.Codigo));
                else if (statusAlarme.Equals(FiltroStatusAlarmes.Pendentes))
                    consulta = consulta.Where(lt => alarmesValidos.Any(va => va.CodigoLinha == lt.Codigo && va.Status == "P"));
                else if (statusAlarme.Equals(FiltroStatusAlarmes.Validos))
                    consulta = consulta.Where(lt => alarmesValidos.Any(va => va.CodigoLinha == lt.Codigo && (va.Status == "F" || va.Status == "A")));
                else if (statusAlarme.Equals(FiltroStatusAlarmes.Invalidos))
                    consulta = consulta.Where(lt => alarmesValidos.Any(va => va.CodigoLinha == lt.Codigo && va.Status == "I"));
            }

            // The query executes at this point, ordered by realized end. The Tabelas filter below
            // runs in memory on the fetched rows.
            var fcvs = consulta.OrderBy(lt => lt.DataHoraFimRealizado)
                .Select(lt => new { lt.Codigo, lt.IdentificadorLinha, lt.IdentificadorTabela })
                .ToList();

            // Tabelas is a JSON list of lines, each with its chosen tables, as in the real-time filter.
            var tabelas = string.IsNullOrWhiteSpace(filtro.Tabelas) ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<List<ItemLista>>(filtro.Tabelas);
            // Once Tabelas is non-empty, an FCV is kept only if the first item with its line Id
            // lists its table. With [{Id "101", Valores ["A"]}], FCV 101/A is kept, 101/B is
            // dropped, and every line not listed is dropped.
            if (tabelas != null && tabelas.Any())
                fcvs = fcvs.Where(lt => tabelas.Where(i => i.Id == lt.IdentificadorLinha).Select(i => i.Valores).FirstOrDefault()?.Contains(lt.IdentificadorTabela) == true).ToList();

            // The codes keep their realized-end order. AsQueryable wraps the in-memory list, so
            // any further query on the result runs in memory.
            return fcvs.Select(lt => lt.Codigo).ToList().AsQueryable();
        }

        /// <summary>
        /// Pending (P), valid (F or A) and invalid (I) alarms of the FCV, reversed and internal-rule
        /// alarms left out, counting only those whose occurrence terminal has no operation or an
        /// operation the user's vehicles belong to.
        /// </summary>
        public static ContadorAlarmes CarregarContadoresDeAlarmes(IQueryable<LinhaTabela> linhasTabelas, IQueryable<VeiculoAlarme> veiculosAlarmes, IQueryable<LinhaTerminal> linhasTerminais,
            IQueryable<VeiculosUsuario> veiculosUsuario, int codigoFcv, int codigoUsuario)
        {
            var interno = (int)MsgOrigemRegra.Interno;
            // The user's operations stay a subquery, evaluated inside the main query.
            var operacoesUsuario = veiculosUsuario.Where(vu => vu.CodigoUsuario == codigoUsuario).Select(vu => vu.CodigoOperacao);

            // Each alarm is inner-joined to its FCV and left-joined to its occurrence terminal. An
            // alarm counts if it has no terminal, if its terminal has a null or 0 operation, or if
            // that operation belongs to the user. Only the status texts are fetched.
            var status = (from va in veiculosAlarmes
                          join lt in linhasTabelas on va.CodigoLinha equals (int?)lt.Codigo
                          join t in linhasTerminais on va.CodigoRegistroTerminalOcorrenc equals (int?)t.Codigo into terminais
                          from t in terminais.DefaultIfEmpty()
                          where lt.Codigo == codigoFcv && va.Estornado == "F" && va.RegraOrigem != interno
                                && (t == null || t.CodigoOperacao == null || t.CodigoOperacao == 0 || operacoesUsuario.Contains(t.CodigoOperacao.Value))
                          select va.Status).ToList();

            // For statuses ["P","F","A","I","R"], this gives 1 pending, 2 valid and 1 invalid. Any
            // other status, such as R, is fetched but not counted.
            return new ContadorAlarmes
            {
                CodigoLinhaTabela = codigoFcv,
                QtdAlarmesPendentes = status.Count(s => s == "P"),
                QtdAlarmesValidos = status.Count(s => s == "F" || s == "A"),
                QtdAlarmesInvalidos = status.Count(s => s == "I")
            };
        }
    }
}
