/*
 * Checks two RalriLio bridge converters by feeding each a hand-built proxy update and asserting on
 * the single item it returns.
 */
using System.Collections.Generic;
using System.Linq;
using ServicoRalriLio;
using ServicoRalriLio.Controller;
using Xunit;

namespace Enterprise.Tests.Operacao
{
    /// <summary>
    /// The RalriLio bridge's converters, in process, on proxy objects built by hand.
    /// </summary>
    public class ConversoresRalriLioTests
    {
        [Fact]
        public void ConverterEventos_AlarmeSemAdicionais_DaListaVazia()
        {
            // The line table and history arrays are empty, so the alarm is the only thing
            // converted.
            var eventos = new ConversorEventos().ConverterEventos(new acumulaAtualizacoes
            {
                listaAlarmesBus = new[] { new avisoNovosAlarmesBus { CodigoAlarmeVeiculo = 7 } },
                listaLinhasTabelas = new linhaTabelaAtualizacao[0],
                listaHistorico = new linhasHistoricoAtualizacao[0]
            });

            // Single fails unless exactly one alarm comes out, and Assert.Empty fails if its list
            // is null.
            Assert.Empty(eventos.Alarmes.Single().VeiculosAlarmesInfDin);
        }

        [Fact]
        public void ConverterLinhas_QuebraPlanejamento_NaoMarcaAtrasoOperacao()
        {
            var terminal = new ConversorLinhas(new Dictionary<int, bool>()).ConverterLinhas(new[]
            {
                new linhaTabela { linhasTerminais = new[] { new linhasTerminais { ChegadaQuebraPlanejamento = true, SaidaQuebraPlanejamento = true } } }
            }).Single().TerminaisTR.Single();

            // Flags come out as "T" or "F" strings.
            Assert.Equal("T", terminal.ChegadaQuebraPlanejamento);
            // Breaking planning on both arrival and departure must leave both operation delay
            // flags false.
            Assert.Equal("F", terminal.ChegadaAtrasoOperacao);
            Assert.Equal("F", terminal.SaidaAtrasoOperacao);
        }
    }
}
