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

        public static IEspecificacao<LinhaTabela> CarregarPorCodigo(int codigo)
        {
            Especificacao<LinhaTabela> esp = new EspecificacaoDireta<LinhaTabela>(lt => lt.Codigo == codigo);
            return esp;
        }

        public static IEspecificacao<VeiculoAlarme> CarregarAlarmePorCodigo(int codigoAlarme)
        {
            Especificacao<VeiculoAlarme> esp = new EspecificacaoDireta<VeiculoAlarme>(lt => lt.Codigo == codigoAlarme);
            return esp;
        }

        public static IEspecificacao<LinhaTerminal> CarregarLinhaTerminalPorCodigo(int codigoLinhaTerminal)
        {
            Especificacao<LinhaTerminal> esp = new EspecificacaoDireta<LinhaTerminal>(lt => lt.Codigo == codigoLinhaTerminal);
            return esp;
        }

        public static IEspecificacao<Veiculo> CarregarVeiculoPorCodigo(int codigoVeiculo)
        {
            Especificacao<Veiculo> esp = new EspecificacaoDireta<Veiculo>(lt => lt.Codigo == codigoVeiculo);
            return esp;
        }

        public static IEspecificacao<LinhaTerminal> CarregarTerminaisPorCodigoFcv(int codigoLinhaTabela)
        {
            Especificacao<LinhaTerminal> esp = new VerdadeiroEspecificacao<LinhaTerminal>();
            esp &= new EspecificacaoDireta<LinhaTerminal>(t => t.CodigoLinhasTabelas == codigoLinhaTabela);
            return esp;
        }

        /// <summary>
        /// Returns null, not an empty filter, when no alarm is given. When there is one, the filter
        /// starts from the trip timetable and may widen through an OR with one more terminal taken
        /// from the alarm's extra info.
        /// </summary>
        public static IEspecificacao<LinhaTerminal> CarregarPorCodigoLinhaTabelaEAlarme(int codigoLinhaTabela, VeiculoAlarme veiculoAlarme)
        {
            Especificacao<LinhaTerminal> esp = null;

            if (veiculoAlarme != null)
            {
                esp = new EspecificacaoDireta<LinhaTerminal>(t => t.CodigoLinhasTabelas == codigoLinhaTabela);

                // Both CodigoRegistroTerminalOcorrenc and, further down, RegraOrigem and
                // CodigoRegistroTerminal must hold values, because .Value on an empty nullable
                // throws InvalidOperationException. A zero occurrence code adds the time-window
                // condition on arrival and departure.
                if (veiculoAlarme.CodigoRegistroTerminalOcorrenc.Value == 0)
                    esp &= new EspecificacaoDireta<LinhaTerminal>(t => t.ChegadaRealizada >= veiculoAlarme.DataHoraAlarme && t.SaidaRealizada <= veiculoAlarme.DataHoraAlarme);
            }

            if (veiculoAlarme == null)
                return null;

            // Only rule origin 8 with at least two extra-info entries can add a terminal. Entry
            // [1] is read as a terminal code, and entry [0] is compared with it as text.
            if (veiculoAlarme.RegraOrigem.Value.Equals(8) && veiculoAlarme.VeiculosAlarmesInfDin != null)
            {
                if (veiculoAlarme.VeiculosAlarmesInfDin.Count > 1)
                {
                    var infs = veiculoAlarme.VeiculosAlarmesInfDin.Select(i => i.Informacao).ToArray();
                    // int.Parse throws on text that is not a whole number, so entry [1] must be
                    // numeric whenever this branch is reached.
                    if (int.Parse(infs[1]) != veiculoAlarme.CodigoRegistroTerminal.Value)
                    {
                        // The terminal is added only when entry [1] differs both from the alarm's
                        // registered terminal and from entry [0]. For example, entries "5","7"
                        // with registered terminal 3 add terminal 7. Entries "7","7" add nothing.
                        if (!infs[1].Equals(infs[0]))
                        {
                            var idx = int.Parse(infs[1]);

                            // Negative codes are left out, so a value such as -1 in entry [1]
                            // never widens the filter.
                            if (idx > -1)
                                esp |= new EspecificacaoDireta<LinhaTerminal>(t => t.CodigoLinhasTabelas == codigoLinhaTabela && t.Codigo == idx);
                        }
                    }
                }
            }

            return esp;
        }

        public static IEspecificacao<LinhaEnlace> CarregarPorCodigoLinhaFcv(int codigoLinha)
        {
            // Deleted and active flags are compared as the text values "F" and "T". This variant
            // keeps only rows that are not deleted and are active.
            return new EspecificacaoDireta<LinhaEnlace>(t => t.CodigoLinha == codigoLinha && t.Apagado.Equals("F") && t.Ativo.Equals("T"));
        }

        public static IEspecificacao<LinhaTerminal> CarregarPorCodigoLinhaFcvECodigoGrupo(int codigoLinhaTabela, int codGrupoEntidade)
        {
            Especificacao<LinhaTerminal> esp = new VerdadeiroEspecificacao<LinhaTerminal>();
            esp &= new EspecificacaoDireta<LinhaTerminal>(t => t.CodigoLinhasTabelas == codigoLinhaTabela);
            esp &= new EspecificacaoDireta<LinhaTerminal>(t => t.CodigoGrupoEntidade == codGrupoEntidade);
            return esp;
        }

        public static IEspecificacao<RastreamentoHistorico> CarregarHistoricoPorData(int codigoVeiculo, DateTime? dtDe, DateTime? dtAte)
        {
            Especificacao<RastreamentoHistorico> esp = new VerdadeiroEspecificacao<RastreamentoHistorico>();
            esp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.CodigoVeiculo.Equals(codigoVeiculo));

            // Each bound is added only when given, so a missing date leaves that side open. The ??
            // fallbacks never take effect, because HasValue is already checked.
            if (dtDe.HasValue)
                esp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHora >= (dtDe ?? DateTime.MinValue));

            if (dtAte.HasValue)
                esp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHora <= (dtAte ?? DateTime.MaxValue));

            return esp;
        }

        public static IEspecificacao<LinhaCobrador> CarregarCobradoresPorLinhasTabelas(int codLinhasTabelas)
        {
            Especificacao<LinhaCobrador> esp = new EspecificacaoDireta<LinhaCobrador>(lm => lm.CodigoLinhasTabela.Equals(codLinhasTabelas));
            return esp;
        }

        public static IEspecificacao<RastreamentoHistorico> CarregarUltimoHistoricoVeiculoData(int codigoVeiculo, DateTime data)
        {
            // Returns every record at or before the date. Picking the latest one is left to the
            // caller's ordering.
            var esp = new EspecificacaoDireta<RastreamentoHistorico>(rh => rh.CodigoVeiculo == codigoVeiculo && rh.DataHora <= data);
            return esp;
        }

        public static IEspecificacao<LinhaCobrador> CarregarCobradoresPorLinhasTabelasHorario(int codLinhasTabelas, DateTime horaEntrada, DateTime horaSaida)
        {
            // Matches only crew whose shift covers the whole interval: starting at or before
            // horaEntrada and ending at or after horaSaida.
            Especificacao<LinhaCobrador> esp = new EspecificacaoDireta<LinhaCobrador>(lm =>
                lm.CodigoLinhasTabela.Equals(codLinhasTabelas) &&
                lm.Entrada <= horaEntrada &&
                lm.Saida >= horaSaida);
            return esp;
        }

        public static IEspecificacao<LinhaMotorista> CarregarMotoristasPorLinhasTabelas(int codLinhasTabelas)
        {
            Especificacao<LinhaMotorista> esp = new EspecificacaoDireta<LinhaMotorista>(lm => lm.CodigoLinhasTabela.Equals(codLinhasTabelas));
            return esp;
        }

        public static IEspecificacao<LinhaMotorista> CarregarMotoristasPorLinhasTabelasHorario(int codLinhasTabelas, DateTime horaEntrada, DateTime horaSaida)
        {
            Especificacao<LinhaMotorista> esp = new EspecificacaoDireta<LinhaMotorista>(lm =>
                lm.CodigoLinhasTabela.Equals(codLinhasTabelas) &&
                lm.Entrada <= horaEntrada &&
                lm.Saida >= horaSaida);
            return esp;
        }

        public static IEspecificacao<Justificativas> CarregarPorVinculacao(int codigoVinculacao)
        {
            // The true specification is replaced, not combined, so the result is only the
            // linking-code condition. The same holds in the other methods that reassign esp after
            // creating VerdadeiroEspecificacao.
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

        public static IEspecificacao<Periodo> CarregarPeriodosPorVeiculo(int codigoVeiculo, int codigoOperacao)
        {
            Especificacao<Periodo> esp = new VerdadeiroEspecificacao<Periodo>();
            // A negative operation code drops the operation condition and keeps only the vehicle.
            if (codigoOperacao > -1)
                esp = new EspecificacaoDireta<Periodo>(p => p.CodigoVeiculo == codigoVeiculo && p.CodigoOperacoes == codigoOperacao);
            else
                esp = new EspecificacaoDireta<Periodo>(p => p.CodigoVeiculo == codigoVeiculo);
            return esp;
        }


        public static IEspecificacao<AlarmesEventoBus> CarregarEventoBusComboioFinalizacao()
        {
            Especificacao<AlarmesEventoBus> esp = new VerdadeiroEspecificacao<AlarmesEventoBus>();
            esp = new EspecificacaoDireta<AlarmesEventoBus>(p => p.ComboioFinalizacaoBus.Equals("T"));

            return esp;
        }

        public static IEspecificacao<VeiculoAlarme> CarregarAlarmesFilhos(int codigoAlarmePai)
        {
            Especificacao<VeiculoAlarme> esp = new EspecificacaoDireta<VeiculoAlarme>(va => va.CodigoAlarmePai == codigoAlarmePai);
            return esp;
        }

        public static IEspecificacao<AlarmesMotorista> CarregarAlarmeMotoristaPorFCV(int codigoFCV)
        {
            Especificacao<AlarmesMotorista> esp = new EspecificacaoDireta<AlarmesMotorista>(am => am.CodigoLinha.Equals(codigoFCV));
            return esp;
        }

        public static IEspecificacao<VeiculoAlarmeInfDin> CarregarVeiculosAlarmesInfDinPorCodigoAlarme(int codigoVeiculoAlarme)
        {
            Especificacao<VeiculoAlarmeInfDin> esp = new VerdadeiroEspecificacao<VeiculoAlarmeInfDin>();
            // .Value requires CodigoVeiculosAlarmes to be set on the compared rows.
            esp = new EspecificacaoDireta<VeiculoAlarmeInfDin>(id => id.CodigoVeiculosAlarmes.Value == codigoVeiculoAlarme);
            return esp;
        }
        public static IEspecificacao<CorrecaoLinhaTerminal> CarregarCorrecoesTerminaisPorFCV(int codigoFCV)
        {
            Especificacao<CorrecaoLinhaTerminal> esp = new EspecificacaoDireta<CorrecaoLinhaTerminal>(ct => ct.CodigoLinhasTabelas.Equals(codigoFCV));
            return esp;
        }

        public static IEspecificacao<Justificativas> CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, List<int> listaVinculacaoJustificava)
        {
            // The OR chain over linking codes is built by hand. Each key adds one equality, joined
            // with Expression.Or, and the result is ANDed to the rule-origin filter. With keys {4,
            // 9} the result is RegraOrigem == regraOrigem AND (CodigoVinculacao == 4 OR
            // CodigoVinculacao == 9).
            System.Linq.Expressions.Expression<Func<Justificativas, bool>> predicate = null;
            Especificacao<Justificativas> esp = new VerdadeiroEspecificacao<Justificativas>();
            esp = new EspecificacaoDireta<Justificativas>(lt => lt.RegraOrigem.Equals(regraOrigem));
            //Modelo da condição OR
            foreach (var chave in listaVinculacaoJustificava)
            {
                // The first key seeds the predicate, and each later key is composed onto it. If
                // the list is empty, predicate stays null when it reaches line 222.
                if (predicate == null)
                    predicate = lt => lt.CodigoVinculacao.Equals(chave);
                else
                    predicate = predicate.Compose(lt => lt.CodigoVinculacao.Equals(chave), System.Linq.Expressions.Expression.Or);
            }

            esp &= new EspecificacaoDireta<Justificativas>(predicate);
            return esp;
        }

        public static IEspecificacao<VeiculoAlarme> AlarmeRecalculoViagens()
        {
            // Selects alarms whose rule origin is one of 8, 9, 18 or 23.
            return new EspecificacaoDireta<VeiculoAlarme>(va => va.RegraOrigem.Equals(8) || va.RegraOrigem.Equals(9)
                                                        || va.RegraOrigem.Equals(23) || va.RegraOrigem.Equals(18));
        }

        public static IEspecificacao<LinhaEnlace> CarregarPorCodigosLinhasFcv(List<int> codigosLinhas)
        {
            Especificacao<LinhaEnlace> esp = new VerdadeiroEspecificacao<LinhaEnlace>();

            // Each code is ANDed, so every code in the list must equal the same CodigoLinha for a
            // row to match.
            foreach (var codigoLinha in codigosLinhas)
            {
                esp &= new EspecificacaoDireta<LinhaEnlace>(t => t.CodigoLinha == codigoLinha);
            }

            // Rows flagged as deleted are excluded, and the active flag is not checked here.
            esp &= new EspecificacaoDireta<LinhaEnlace>(t => t.Apagado.Equals("F"));

            return esp;
        }

        public static IEspecificacao<LinhaEnlace> CarregarPlanejamentoPorCodigoLinha(int codigoLinha)
        {
            Especificacao<LinhaEnlace> esp = new VerdadeiroEspecificacao<LinhaEnlace>();
            esp &= new EspecificacaoDireta<LinhaEnlace>(t => t.CodigoLinha.Equals(codigoLinha) && t.Apagado.Equals("F"));

            return esp;
        }

        public static IEspecificacao<LinhaEnlacePontoOnibus> CarregarPTOPorEnlaces(List<int> codigosEnlaces)
        {
            // The list is captured by the lambda, so it is read when the query runs, not when this
            // method is called. Changes made to it before then affect the result.
            return new EspecificacaoDireta<LinhaEnlacePontoOnibus>(t => codigosEnlaces.Contains(t.CodigoEnlace));
        }

        /// <summary>
        /// Unlike the other members, this runs no specification. It joins stop passages with their
        /// terminal and keeps only those on trip timetable codigoFCv at enlace stop
        /// codigoPontoOnibus. The result stays an IQueryable until enumerated, so each enumeration
        /// queries the sources again.
        /// </summary>
        public static IEnumerable<LinhaTerminalPontoOnibusOP> CarregarPontosPorCodigo(int codigoPontoOnibus, int codigoFCv, IQueryable<LinhaTabela> linhaTabela, IQueryable<LinhaTerminalPontoOnibus> linhaTerminalPontoOnibus, IQueryable<LinhaTerminal> linhaTerminal)
        {
            var pontos = linhaTerminalPontoOnibus.Join(linhaTerminal,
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

            return pontos;
        }

        public static Especificacao<LinhaTerminalPontoOnibusRFID> CarregarBatidasRFIDPorTerminal(int codigoTerminal)
        {
            return new EspecificacaoDireta<LinhaTerminalPontoOnibusRFID>(t => t.CodigoLinhaTerminal == codigoTerminal);
        }

        public static Especificacao<VeiculoUltimaPosicao> CarregarVeiculoUltimaPosicaoPorCodigoVeiculo(int codigoVeiculo)
        {
            return new EspecificacaoDireta<VeiculoUltimaPosicao>(t => t.CodigoVeiculo == codigoVeiculo);
        }

        public static IEspecificacao<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico)
        {
            Especificacao<RastreamentoHistorico> esp = new VerdadeiroEspecificacao<RastreamentoHistorico>();
            esp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.CodigoVeiculo.Equals(codigoVeiculo));

            // Both comparisons are strict, so a record stamped exactly at dataBusca is left out
            // either way. Any condition other than Posterior searches before the date.
            if (condicaoBuscaHistorico.Equals(CondicaoBuscaHistorico.Posterior))
                esp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHora > dataBusca);
            else
                esp &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHora < dataBusca);

            return esp;
        }

        public static IEspecificacao<LinhaEnlace> CarregarPorCodigoLinhaFcvTeste(int codigoLinha)
        {
            // Same as CarregarPorCodigoLinhaFcv but without the active-flag condition.
            return new EspecificacaoDireta<LinhaEnlace>(t => t.CodigoLinha == codigoLinha && t.Apagado.Equals("F"));
        }
    }
}
