/*
 * Provides static factories that turn a code, a date range or a list of codes into
 * EspecificacaoDireta filters over the route editor's entities. Each filter is built from one
 * lambda predicate, and no method runs a query itself. Several filters also require Apagado to
 * equal "F". The temporary variants filter the Temp entities by the same kind of key, except
 * SetorRotaHorarioTemp, which matches on CodigoRotaTemp.
 */
#region Imports

using Contexto.EditorRotas.Entidades;
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion Imports

namespace Dominio.EditorRotas.Especificacao
{
    public class EspecificacaoEditorRotas
    {
        #region Métodos

        /// <summary>
        /// Matches every SetorArea of one sector. The predicate closes over codigoSetor, so each
        /// call builds a separate filter.
        /// </summary>
        public static IEspecificacao<SetorArea> CarregarSetorAreaPorCodigoSetor(int codigoSetor)
        {
            return new EspecificacaoDireta<SetorArea>(d => d.CodigoSetor == codigoSetor);
        }

        public static IEspecificacao<SetorRotaPacman> CarregarPacmansRota(int codigoRota)
        {
            return new EspecificacaoDireta<SetorRotaPacman>(d => d.CodigoRota == codigoRota);
        }

        /// <summary>
        /// Builds the same predicate as CarregarTrechos: every SetorRotaTrecho whose CodigoRota
        /// equals the given code.
        /// </summary>
        public static IEspecificacao<SetorRotaTrecho> CarregarSetorRotaTrecho(int codigoRota)
        {
            return new EspecificacaoDireta<SetorRotaTrecho>(d => d.CodigoRota == codigoRota);
        }

        public static IEspecificacao<SetorRotaAgenda> CarregarAgendaRota(int codigoRota)
        {
            return new EspecificacaoDireta<SetorRotaAgenda>(d => d.CodigoRota == codigoRota);
        }

        /// <summary>
        /// Selects the RotasConfig entries of one company. A company with none yields an empty
        /// match.
        /// </summary>
        public static IEspecificacao<RotasConfig> CarregarConfiguracoesEmpresa(int codigoEmpresa)
        {
            return new EspecificacaoDireta<RotasConfig>(c => c.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<SetorRotaTrechoTemp> CarregarRotaTrechoTemp(int codigoRota)
        {
            return new EspecificacaoDireta<SetorRotaTrechoTemp>(r => r.CodigoRota == codigoRota);
        }

        /// <summary>
        /// Combines the sector code with Apagado equal to "F", so rows with any other Apagado value
        /// are excluded.
        /// </summary>
        public static IEspecificacao<SetorRota> CarregarRotaAtiva(int codigoSetor)
        {
            return new EspecificacaoDireta<SetorRota>(r => r.CodigoSetor == codigoSetor && r.Apagado.Equals("F"));
        }

        /// <summary>
        /// Applies the same sector and Apagado "F" condition as CarregarRotaAtiva, but to
        /// SetorRotaTemp.
        /// </summary>
        public static IEspecificacao<SetorRotaTemp> CarregarRotaTemp(int codigoSetor)
        {
            return new EspecificacaoDireta<SetorRotaTemp>(r => r.CodigoSetor == codigoSetor && r.Apagado.Equals("F"));
        }

        public static IEspecificacao<SetorRealizado> CarregarSetorRealizadoPorCodigoData(int codigoSetor, DateTime data)
        {
            // Compares DataExecucao with data by exact equality, including time of day. For
            // example, a record at 10:30 does not match a data value at midnight of the same day.
            return new EspecificacaoDireta<SetorRealizado>(r => r.CodigoSetor == codigoSetor && r.DataExecucao == data);
        }

        public static IEspecificacao<Veiculo> CarregarVeiculosPorCodigo(IEnumerable<int> veiculos)
        {
            // Uses Contains on the supplied codes, so an empty sequence matches no vehicle. The
            // closure captures the sequence itself, not a copy.
            return new EspecificacaoDireta<Veiculo>(r => veiculos.Contains(r.Codigo));
        }

        public static IEspecificacao<Veiculo> CarregarTodosVeiculosPorEmpresa(int codigoEmpresa)
        {
            // Returns one company's vehicles whose Apagado equals "F".
            return new EspecificacaoDireta<Veiculo>(x => x.CodigoEmpresa == codigoEmpresa && x.Apagado.Equals("F"));
        }

        public static IEspecificacao<RastreamentoHistorico> CarregarHistoricoVeiculo(int codigoVeiculo, DateTime dtInicio, DateTime dtFim)
        {
            // Uses a half-open interval, with dtInicio inclusive and dtFim exclusive. For example,
            // 08:00 to 09:00 includes 08:00 and excludes 09:00, so consecutive windows do not
            // overlap.
            return new EspecificacaoDireta<RastreamentoHistorico>(x => x.CodigoVeiculo == codigoVeiculo && x.DataHora >= dtInicio && x.DataHora < dtFim);
        }

        public static IEspecificacao<SetorRotaTrechoPontoTemp> CarregarRotaPontoTemp(int codigoRota)
        {
            return new EspecificacaoDireta<SetorRotaTrechoPontoTemp>(r => r.CodigoRota == codigoRota);
        }

        public static IEspecificacao<SetorRotaTrecho> CarregarTrechos(int codigoRota)
        {
            return new EspecificacaoDireta<SetorRotaTrecho>(r => r.CodigoRota == codigoRota);
        }

        public static IEspecificacao<SetorRota> CarregarSetorRotaPorCodigo(int codigoRota)
        {
            // Matches on the route's own Codigo, so at most the one route with that code satisfies
            // it if codes are unique.
            return new EspecificacaoDireta<SetorRota>(r => r.Codigo == codigoRota);
        }

        public static IEspecificacao<SetorRotaTemp> CarregarSetorRotaTempPorCodigo(int codigoRota)
        {
            return new EspecificacaoDireta<SetorRotaTemp>(r => r.Codigo == codigoRota);
        }

        public static IEspecificacao<SetorRealizado> CarregarSetoresRealizadosUltimaDataColeta(int codigoSetor)
        {
            // Filters only by sector and applies no date condition.
            return new EspecificacaoDireta<SetorRealizado>(r => r.CodigoSetor == codigoSetor);
        }

        public static IEspecificacao<SetorRotaHorario> CarregarSetorRotaHorario(int codigoRota)
        {
            return new EspecificacaoDireta<SetorRotaHorario>(r => r.CodigoRota == codigoRota);
        }

        public static IEspecificacao<SetorRotaHorarioTemp> CarregarSetorRotaHorarioTemp(int codigoRota)
        {
            // Matches on CodigoRotaTemp rather than CodigoRota.
            return new EspecificacaoDireta<SetorRotaHorarioTemp>(r => r.CodigoRotaTemp == codigoRota);
        }

        public static IEspecificacao<SetorRotaTemp> CarregarRotaTempPorCodigoRotaAtiva(int codigoRotaAtiva)
        {
            // Finds temporary routes linked to an active route through CodigoRotaAtiva, keeping
            // only those whose Apagado equals "F".
            return new EspecificacaoDireta<SetorRotaTemp>(r => r.CodigoRotaAtiva == codigoRotaAtiva && r.Apagado.Equals("F"));
        }

        public static IEspecificacao<UsuarioGrupoSetor> CarregarUsuarioGrupoSetorPorUsuario(int codigoUsuario)
        {
            return new EspecificacaoDireta<UsuarioGrupoSetor>(s => s.CodigoUsuario == codigoUsuario);
        }

        /// <summary>
        /// Being internal, this factory can only be called from inside the same assembly.
        /// </summary>
        internal static IEspecificacao<SetorTempArea> CarregarAreaSetorTemp(int codigoSetorTemp)
        {
            return new EspecificacaoDireta<SetorTempArea>(s => s.CodigoSetorTemp == codigoSetorTemp);
        }

        internal static IEspecificacao<Setor> CarregarSetorPorDescricao(string descricaoSetor, int codigoEmpresa)
        {
            // Matches the description exactly through Equals, limited to sectors whose Apagado
            // equals "F" and whose MacroSetor belongs to the company. Sectors with the same
            // description in other companies are not returned.
            return new EspecificacaoDireta<Setor>(s => s.Descricao.Equals(descricaoSetor) && s.Apagado.Equals("F") && s.MacroSetor.CodigoEmpresa == codigoEmpresa);
        }

        #endregion Métodos
    }
}
