/*
 * Builds query filters for fleet management. Most methods wrap a predicate on a code, user, date
 * or vehicle in an EspecificacaoDireta for callers to apply to their own queries. One method
 * instead composes a LINQ query over the IQueryable sources it is given. Nothing is shared between
 * calls; each predicate captures only its own arguments.
 */
using Contexto.Operacao.Entidades;
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.GestaoFrota.Especificacao
{
    public static class GestaoFrotaEspecificacao
    {
        public static IEspecificacao<LinhaTabela> CarregarLinhasPorCodigos(List<int> codigoLinhasTabela)
        {
            // An empty list yields a filter that matches no lines.
            return new EspecificacaoDireta<LinhaTabela>(lt => codigoLinhasTabela.Contains(lt.Codigo));
        }
        public static IEnumerable<int> CarregarVeiculosPorVisibilidadeUsuarioEData(int codigoUsuario, DateTime dataAte, IQueryable<LinhaTabela> linhasTabelasQuery, IQueryable<LinhaTabelaVeiculo> linhasTabelasVeiculos, IQueryable<VeiculosUsuario> operacoesUsuario, IQueryable<Veiculo> veiculos)
        {
            // Midnight of today, fixed at call time, so table lines executed on earlier days never
            // count against a vehicle.
            DateTime dataCorte = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            // Yields codes of vehicles linked to the user in operacoesUsuario that have no joined
            // table line from today on where either the planned end is before both now and
            // dataAte, or the start is at or after now and after dataAte. A vehicle with one such
            // line is dropped. The result is deferred, so DateTime.Now inside the predicate is
            // read when it is enumerated. A vehicle linked to the user more than once appears once
            // per link.
            return from veiculo in veiculos join opveiculo in operacoesUsuario on veiculo.Codigo equals opveiculo.CodigoVeiculo where (opveiculo.CodigoUsuario == codigoUsuario && linhasTabelasVeiculos.Join(linhasTabelasQuery, ltv => ltv.CodigoLinhaTabela, lt => lt.Codigo, (ltv, lt) => new { ltv, lt }).Where(h => (h.ltv.CodigoVeiculo == opveiculo.CodigoVeiculo && h.lt.DataExecucao >= dataCorte && ((h.lt.DataHoraFimPrevisto.HasValue && h.lt.DataHoraFimPrevisto.Value < DateTime.Now && h.lt.DataHoraFimPrevisto.Value < dataAte) || (h.lt.DataHoraInicio.HasValue && h.lt.DataHoraInicio.Value >= DateTime.Now && h.lt.DataHoraInicio.Value > dataAte)))).Select(h => h.ltv.CodigoVeiculo).Count() == 0) select veiculo.Codigo;
        }

        public static IEspecificacao<Veiculo> CarregarVeiculosPorCodigos(List<int> codigoVeiculos)
        {
            return new EspecificacaoDireta<Veiculo>(v => codigoVeiculos.Contains(v.Codigo));
        }
        public static IEspecificacao<LinhaTabela> CarregarLinhaTabelaVeiculoPorCodigoLinhaTabelaEVeiculo(int codigoLinhaTabela)
        {
            // Matches a single table line by its code alone; no vehicle condition is applied.
            return new EspecificacaoDireta<LinhaTabela>(v => v.Codigo == codigoLinhaTabela);
        }
        public static IEspecificacao<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhasTabelasJornadasPorCodigoUsuario(int codigoUsuario)
        {
            return new EspecificacaoDireta<LinhaTabelaJornadaTrocaVeiculo>(v => v.CodigoUsuario == codigoUsuario);
        }
        public static IEspecificacao<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhasTabelasJornadasPorCodigoUsuarioEJornada(int codigoUsuario, int codigoJornada)
        {
            return new EspecificacaoDireta<LinhaTabelaJornadaTrocaVeiculo>(v => v.CodigoUsuario == codigoUsuario && v.Codigo == codigoJornada);
        }
        public static IEspecificacao<LinhaJornadaTrocaVeiculo> CarregarTrocasEfetuadas(DateTime dataReferencia)
        {
            // Exact equality, so a time of day in dataReferencia must match the stored value as
            // well.
            return new EspecificacaoDireta<LinhaJornadaTrocaVeiculo>(v => v.DataExecucao == dataReferencia);
        }
        public static IEspecificacao<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhaTabelaJornada(int codigo)
        {
            return new EspecificacaoDireta<LinhaTabelaJornadaTrocaVeiculo>(v => v.Codigo == codigo);
        }
        public static IEspecificacao<VeiculosUsuario> CarregarVeiculosPorVisibilidadeUsuarioEData(int codigoUsuario)
        {
            return new EspecificacaoDireta<VeiculosUsuario>(v => v.CodigoUsuario == codigoUsuario);
        }
        public static IEspecificacao<LinhaTabela> CarregarLinhasPorDataDentroDoPlanejado(DateTime dataExecucao, DateTime dataInicio, DateTime? dataFim, int codigoVeiculo)
        {
            // dataFim must have a value. Matches lines linked to the vehicle whose start and
            // planned end both fall inside the range; lines with a null start or end compare false
            // and are left out.
            return new EspecificacaoDireta<LinhaTabela>(lt => lt.LinhasTabelasVeiculos.Count(ltv => ltv.CodigoVeiculo == codigoVeiculo) > 0 && lt.DataHoraFimPrevisto <= dataFim.Value && lt.DataHoraInicio >= dataInicio);
        }
        public static IEspecificacao<LinhaTabela> CarregarLinhasPorDataProximoDoPlanejado(DateTime dataExecucao, DateTime dataInicio, DateTime? dataFim, int codigoVeiculo)
        {
            // Keeps the vehicle's lines that start strictly after dataFim, which must have a
            // value.
            return new EspecificacaoDireta<LinhaTabela>(lt => lt.LinhasTabelasVeiculos.Count(ltv => ltv.CodigoVeiculo == codigoVeiculo) > 0 && lt.DataHoraInicio > dataFim.Value);
        }

    }
}
