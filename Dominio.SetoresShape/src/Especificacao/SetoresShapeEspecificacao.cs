/*
 * Collects the query filters that the domain passes to the repository's CarregarPorEspecificacoes,
 * each one wrapping a single predicate in EspecificacaoDireta. Several filters screen rows by
 * comparing an Apagado or Removido flag with "F". Configuration filters separate a per-user row,
 * matched by user and company, from the company-wide row whose user code is null.
 */
using Contexto.SetoresShape.Entidades;
using Dominio.Geral.Especificacoes;
using System;

namespace Dominio.SetoresShape.Especificacao
{
    public class SetoresShapeEspecificacao
    {
        #region Atributos

        #endregion

        public static IEspecificacao<Setor> CarregarTodosSetores()
        {
            return new EspecificacaoDireta<Setor>(s => s.Apagado.Equals("F"));
        }

        public static IEspecificacao<SetorAreaCoordenada> CarregarCoordenadaPorArea(int codigoArea)
        {
            return new EspecificacaoDireta<SetorAreaCoordenada>(sr => sr.CodigoArea == codigoArea);
        }

        /// <summary>
        /// Same predicate as CarregarConfiguracaoUsuario, but this one takes the company code
        /// first.
        /// </summary>
        public static IEspecificacao<UsuarioConfiguracao> CarregarUsuarioConfiguracaoMarkers(int codigoEmpresa, int codigoUsuario)
        {
            return new EspecificacaoDireta<UsuarioConfiguracao>(x => x.CodigoUsuario == codigoUsuario && x.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<UsuarioConfiguracao> CarregarConfiguracaoEmpresa(int codigoEmpresa)
        {
            // Matches only the company-wide row, so a per-user row of the same company never
            // matches. The location-tool handler adds new company rows with no user code so they
            // meet this filter.
            return new EspecificacaoDireta<UsuarioConfiguracao>(x => x.CodigoEmpresa == codigoEmpresa && x.CodigoUsuario == null);
        }
        public static IEspecificacao<UsuarioConfiguracao> CarregarConfiguracaoUsuario(int codigoUsuario, int codigoEmpresa)
        {
            return new EspecificacaoDireta<UsuarioConfiguracao>(c => c.CodigoUsuario == codigoUsuario && c.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<TipoVeiculo> CarregarTipoVeiculoPorCodigo(int codigoTipo)
        {
            // Returns nothing for a type whose flag is not "F", even when the code exists.
            return new EspecificacaoDireta<TipoVeiculo>(tv => tv.Codigo == codigoTipo && tv.Apagado == "F");
        }

        public static IEspecificacao<Veiculo> CarregarVeiculoPorCodigo(int codigoVeiculo)
        {
            return new EspecificacaoDireta<Veiculo>(v => v.Codigo == codigoVeiculo);
        }
        public static IEspecificacao<RastreamentoHistorico> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            // Both ends are inclusive, so a record stamped exactly at dataFim is returned.
            return new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.CodigoVeiculo.Equals(codigoVeiculo) && lt.DataHora >= dataInicio && lt.DataHora <= dataFim);
        }

        public static IEspecificacao<VeiculoDispositivo> CarregarVeiculosDispositivos()
        {
            return new EspecificacaoDireta<VeiculoDispositivo>(vd => vd.Removido.Equals("F"));
        }

        public static IEspecificacao<Dispositivos> CarregarDispositivos()
        {
            // Besides the flag, only devices whose type code is 1 are kept.
            return new EspecificacaoDireta<Dispositivos>(d => d.Apagado.Equals("F") && d.CodigoTipoDispositivo == 1);
        }

        public static IEspecificacao<Veiculo> CarregarVeiculosAtivos()
        {
            return new EspecificacaoDireta<Veiculo>(v => v.Apagado.Equals("F"));
        }

        public static IEspecificacao<VeiculoDispositivoPeriodico> CarregarPeriodicosPorVeiculo(int codigoVeiculo)
        {
            // Every link the vehicle ever had, removed ones included, so a vehicle whose device
            // has no periodic yet still shows its last known position.
            return new EspecificacaoDireta<VeiculoDispositivoPeriodico>(p => p.VeiculoDispositivo.CodigoVeiculo == codigoVeiculo);
        }
    }
}
