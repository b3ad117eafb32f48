using Contexto.VeiculosGenerico.Entidades;
using Dominio.Geral.Especificacoes;
using Dominio.VeiculosGenerico.Enumeradores;
using System;
using System.Collections.Generic;
using System.Linq;
using FiltroUsuarioVeiculo = Contexto.Comum.Entidades.FiltroUsuarioVeiculo;

namespace Dominio.VeiculosGenerico.Especificacao
{
    /// <summary>
    /// Especificações das consultas do sinótico de veículos genéricos; cada método só monta a
    /// expressão, que o repositório avalia.
    /// </summary>
    public static class VeiculosGenericoEspecificacao
    {
        #region Alarmes

        public static IEspecificacao<VeiculoAlarme> CarregarAlarmePorCodigo(int codigoAlarme)
        {
            return new EspecificacaoDireta<VeiculoAlarme>(va => va.Codigo == codigoAlarme);
        }

        public static IEspecificacao<VeiculoAlarmeInfDin> CarregarInformacoesAdicionaisAlarme(int codigoAlarme)
        {
            return new EspecificacaoDireta<VeiculoAlarmeInfDin>(inf => inf.CodigoVeiculosAlarmes == codigoAlarme);
        }

        public static IEspecificacao<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            return new EspecificacaoDireta<VeiculoATelemetriaMotorista>(va => va.CodigoAlarme == codigoAlarme);
        }

        public static IEspecificacao<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesPorCodigos(List<int> codigosAlarmes)
        {
            // An empty list matches nothing.
            return new EspecificacaoDireta<VeiculoATelemetriaMotorista>(va => codigosAlarmes.Contains(va.CodigoAlarme));
        }

        /// <summary>
        /// Alarmes do veículo até o fim do dia de dtAte; diasAnteriores recua no máximo 3 dias (0 fica
        /// só no próprio dia). Sem alarmes selecionados, todos os tipos entram.
        /// </summary>
        public static IEspecificacao<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorVeiculoEData(int codigoVeiculo, DateTime dtAte, int diasAnteriores, List<string> alarmesSelecionados)
        {
            // The day closes at 23:59:59, so times after that second on the same day fall outside.
            var dataFinal = new DateTime(dtAte.Year, dtAte.Month, dtAte.Day, 23, 59, 59);
            // With dtAte on the 10th and diasAnteriores 1, the window is the 9th at 00:00:00
            // through the 10th at 23:59:59.
            var dataInicial = PrimeiroInstantePeriodo(dataFinal, diasAnteriores);

            Especificacao<VeiculoATelemetriaMotorista> spec = new EspecificacaoDireta<VeiculoATelemetriaMotorista>(va => va.CodigoVeiculo == codigoVeiculo && va.DataHoraAlarme >= dataInicial && va.DataHoraAlarme <= dataFinal);

            // A null or empty selection adds no type filter.
            if (alarmesSelecionados != null && alarmesSelecionados.Count > 0)
                spec &= new EspecificacaoDireta<VeiculoATelemetriaMotorista>(va => alarmesSelecionados.Contains(va.IdentificadorTipo));

            return spec;
        }

        /// <summary>
        /// Alarmes dos veículos do filtro no período do filtro; statusAlarme segue
        /// FiltroStatusAlarmesVeiculos e tiposAlarmesTelemetria lista identificadores separados por vírgula.
        /// </summary>
        public static IEspecificacao<VeiculoAlarmeRastreamentoGeral> CarregarAlarmesVeiculosRastreamentoGeral(List<int> codigosVeiculos, DateTime dataHora, int? qtdDiasAnteriores, string statusAlarme, string tiposAlarmesTelemetria)
        {
            var dataFinal = new DateTime(dataHora.Year, dataHora.Month, dataHora.Day, 23, 59, 59);
            // A null count is treated as 0, which covers only the day of dataHora.
            var dataInicial = PrimeiroInstantePeriodo(dataFinal, qtdDiasAnteriores ?? 0);

            Especificacao<VeiculoAlarmeRastreamentoGeral> spec = new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => codigosVeiculos.Contains(va.CodigoVeiculo) && va.DataHoraAlarme >= dataInicial && va.DataHoraAlarme <= dataFinal);

            FiltroStatusAlarmesVeiculos status;
            // An unparsable value adds no status filter. Enum.TryParse is case-sensitive here and
            // also accepts numeric strings.
            if (Enum.TryParse(statusAlarme, out status))
            {
                if (status == FiltroStatusAlarmesVeiculos.Pendentes)
                    spec &= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => va.Status == "P");
                else if (status == FiltroStatusAlarmesVeiculos.Tratados)
                    spec &= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => va.Status == "F" || va.Status == "A" || va.Status == "I");
            }

            if (!string.IsNullOrWhiteSpace(tiposAlarmesTelemetria))
            {
                // Blank entries are dropped, so "A, B,," becomes [A, B]. A string of only commas
                // yields an empty list that matches nothing.
                var tipos = tiposAlarmesTelemetria.Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).ToList();
                spec &= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => tipos.Contains(va.Identificador));
            }

            return spec;
        }

        #endregion

        #region Veículos

        public static IEspecificacao<Veiculo> CarregarVeiculosPorCodigo(List<int> codigosVeiculos)
        {
            // An empty list matches nothing.
            return new EspecificacaoDireta<Veiculo>(v => codigosVeiculos.Contains(v.Codigo));
        }

        public static IEspecificacao<TipoVeiculo> CarregarTipoVeiculoPorCodigo(int codigoTipoVeiculo)
        {
            return new EspecificacaoDireta<TipoVeiculo>(t => t.Codigo == codigoTipoVeiculo);
        }

        public static IEspecificacao<Operacoes> CarregarTodasOperacoes()
        {
            return new EspecificacaoDireta<Operacoes>(o => o.Apagado == "F");
        }

        public static IEspecificacao<FiltroUsuarioVeiculo> CarregarFiltroUsuarioVeiculoPorUsuario(int codigoUsuario)
        {
            return new EspecificacaoDireta<FiltroUsuarioVeiculo>(f => f.CodigoUsuario == codigoUsuario);
        }

        /// <summary>
        /// Histórico do veículo entre as datas (DataHora), inclusive; uma data nula deixa o período
        /// aberto daquele lado.
        /// </summary>
        public static IEspecificacao<RastreamentoHistorico> CarregarHistoricoPorData(int codigoVeiculo, DateTime? dataInicio, DateTime? dataFim)
        {
            // Each later &= narrows this base with AND.
            Especificacao<RastreamentoHistorico> spec = new EspecificacaoDireta<RastreamentoHistorico>(rh => rh.CodigoVeiculo == codigoVeiculo);

            if (dataInicio.HasValue)
            {
                // The values are copied to locals so the expressions capture plain DateTime
                // values.
                var inicio = dataInicio.Value;
                spec &= new EspecificacaoDireta<RastreamentoHistorico>(rh => rh.DataHora >= inicio);
            }

            if (dataFim.HasValue)
            {
                var fim = dataFim.Value;
                spec &= new EspecificacaoDireta<RastreamentoHistorico>(rh => rh.DataHora <= fim);
            }

            return spec;
        }

        #endregion

        #region Justificativas

        /// <summary>
        /// Justificativas da regra de origem nas vinculações dadas; sem vinculações nada é retornado.
        /// </summary>
        public static IEspecificacao<Justificativas> CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, List<int> codigosVinculacoes)
        {
            // Null is treated as empty, so no justification matches.
            var vinculacoes = codigosVinculacoes ?? new List<int>();
            return new EspecificacaoDireta<Justificativas>(j => j.RegraOrigem == regraOrigem && vinculacoes.Contains(j.CodigoVinculacao));
        }

        #endregion

        #region Setores

        public static IEspecificacao<SetorArea> CarregarAreaSetores(int codigoSetor)
        {
            return new EspecificacaoDireta<SetorArea>(a => a.CodigoSetor == codigoSetor);
        }

        public static IEspecificacao<SetorArea> CarregarAreasPorSetores(List<int> codigosSetores)
        {
            return new EspecificacaoDireta<SetorArea>(a => codigosSetores.Contains(a.CodigoSetor));
        }

        public static IEspecificacao<MacroSetorCoordenada> CarregarMacroSetorCoordenadas(int codigoMacroSetor)
        {
            return new EspecificacaoDireta<MacroSetorCoordenada>(c => c.CodigoMacroSetor == codigoMacroSetor);
        }

        public static IEspecificacao<MacroSetor> CarregarMacroSetoresEmpresa(int codigoEmpresa)
        {
            return new EspecificacaoDireta<MacroSetor>(m => m.CodigoEmpresa == codigoEmpresa && m.Apagado == "F");
        }

        #endregion

        #region Auxiliares

        /// <summary>
        /// Início do período que termina em dataFinal (23:59:59): com dias &gt; 0 recua dias + 1,
        /// no máximo 3, e soma um segundo; senão é a meia-noite do mesmo dia.
        /// </summary>
        private static DateTime PrimeiroInstantePeriodo(DateTime dataFinal, int dias)
        {
            // With dataFinal at 23:59:59 and dias 1, going back 2 days plus 1 second lands on
            // midnight of the previous day. Zero or negative values yield midnight of the same
            // day.
            if (dias > 0)
                return dataFinal.AddDays(-(dias > 3 ? 3 : dias + 1)).AddSeconds(1);

            return dataFinal.Date;
        }

        #endregion
    }
}
