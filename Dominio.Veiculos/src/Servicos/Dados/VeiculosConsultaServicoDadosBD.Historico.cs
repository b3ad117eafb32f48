using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Contexto.Veiculos.Entidades;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.Enumeradores;
using Dominio.Veiculos.Especificacao;

namespace Dominio.Veiculos.Servicos.Dados
{
    public partial class VeiculosConsultaServicoDadosBD : IVeiculosConsultaServicoDados, IDisposable
    {
        #region Histórico

        /// <summary>
        /// Até quantidade pontos de cada lado de dataBusca, dentro de intevaloHorasPontosHistorico horas,
        /// em ordem de data (a GMT quando usarGMT). Só Completo traz o ponto marcado em dataBusca.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intevaloHorasPontosHistorico, bool usarGMT)
        {
            // The query is only composed here and runs at each ToList below.
            var historicos = _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable().Where(rh => rh.CodigoVeiculo == codigoVeiculo);
            // The window is symmetric around dataBusca. With 2 hours and 10:00, it runs from 08:00
            // to 12:00.
            var inicio = dataBusca.AddHours(-intevaloHorasPontosHistorico);
            var fim = dataBusca.AddHours(intevaloHorasPontosHistorico);
            // Only Completo includes the point at exactly dataBusca. The "after" side always uses
            // >, so with any other condition that point is left out entirely.
            var incluiData = condicaoBuscaHistorico == CondicaoBuscaHistorico.Completo;

            List<RastreamentoHistorico> retorno;
            if (usarGMT)
            {
                var anteriores = incluiData
                    ? historicos.Where(rh => rh.DataHoraGMT >= inicio && rh.DataHoraGMT <= dataBusca)
                    : historicos.Where(rh => rh.DataHoraGMT >= inicio && rh.DataHoraGMT < dataBusca);

                // Descending order plus Take keeps the points nearest before dataBusca, not the
                // oldest. A quantidade of 0 returns nothing.
                retorno = anteriores.OrderByDescending(rh => rh.DataHoraGMT).Take(quantidade).ToList();
                retorno.AddRange(historicos.Where(rh => rh.DataHoraGMT > dataBusca && rh.DataHoraGMT <= fim).OrderBy(rh => rh.DataHoraGMT).Take(quantidade).ToList());

                // The result holds up to 2 × quantidade points, re-sorted ascending.
                return retorno.OrderBy(rh => rh.DataHoraGMT).ToList();
            }

            // This applies the same rule to local DataHora. dataBusca is used as given, with no
            // zone conversion.
            var anterioresLocal = incluiData
                ? historicos.Where(rh => rh.DataHora >= inicio && rh.DataHora <= dataBusca)
                : historicos.Where(rh => rh.DataHora >= inicio && rh.DataHora < dataBusca);

            retorno = anterioresLocal.OrderByDescending(rh => rh.DataHora).Take(quantidade).ToList();
            retorno.AddRange(historicos.Where(rh => rh.DataHora > dataBusca && rh.DataHora <= fim).OrderBy(rh => rh.DataHora).Take(quantidade).ToList());

            return retorno.OrderBy(rh => rh.DataHora).ToList();
        }

        /// <summary>
        /// Pontos do veículo no período, em ordem de data. Com UsarGMTHistorico, cada data é levada à
        /// escala GMT pelo seu fuso (-3 leva 12:00 a 09:00) e comparada com DATAHORA_GMT.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(int codigoVeiculo, DateTime? dataInicio, DateTime? dataFim, int? timezoneInicial, int? timezoneFinal)
        {
            bool usarGMT;
            // A missing or unparsable setting leaves usarGMT false, and local DataHora is used.
            bool.TryParse(ConfigurationManager.AppSettings["UsarGMTHistorico"], out usarGMT);

            if (usarGMT)
            {
                // A null date stays null, which keeps that side open. A null timezone counts as 0.
                dataInicio = dataInicio?.AddHours(timezoneInicial ?? 0);
                dataFim = dataFim?.AddHours(timezoneFinal ?? 0);
            }

            var historicos = _servicoBD.CarregarPorEspecificacoes(VeiculosEspecificacao.CarregarHistoricoPorData(codigoVeiculo, dataInicio, dataFim, usarGMT)).AsQueryable();

            // Ordering uses the same column the specification filtered on.
            return usarGMT
                ? historicos.OrderBy(rh => rh.DataHoraGMT).ToList()
                : historicos.OrderBy(rh => rh.DataHora).ToList();
        }

        #endregion
    }
}
