/*
 * Static factories that build IEspecificacao predicates over entities by wrapping lambdas in
 * EspecificacaoDireta, so callers can pass or combine them for querying. Each method fixes its
 * filter values when called and captures them in the predicate. Several filters keep only rows
 * whose Apagado equals "F".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Contexto.Comum.Entidades;
using Dominio.Geral.Especificacoes;

namespace Dominio.Comum.Especificacao
{
    public class ComumEspecificacao
    {
        public static IEspecificacao<Permissao> CarregarPermissoesPorTipoUsuario(int codigoTipoUsuario)
        {
            // Starting from an always-true specification makes &= yield just the predicate below,
            // ANDed with true.
            Especificacao<Permissao> especificacaoFinal = new VerdadeiroEspecificacao<Permissao>();

            // Matches permissions of the given user type whose Perfil has Web equal to "T"; a null
            // Web fails the check.
            especificacaoFinal &= new EspecificacaoDireta<Permissao>(t =>
                                                                                    t.CodigoTipoUsuario.Equals(codigoTipoUsuario) && (t.Perfil.Web != null && t.Perfil.Web == "T"));
                
            return especificacaoFinal;
        }

        public static IEspecificacao<Perfil> CarregarPerfisPorCodigos(List<int> codigosPerfis)
        {
            // An empty codigosPerfis list matches no profile.
            return new EspecificacaoDireta<Perfil>(lt => codigosPerfis.Contains(lt.Codigo));
        }

        public static IEspecificacao<Veiculo> CarregarVeiculosCodigoEmpresa(int codigoEmpresa)
        {
            return new EspecificacaoDireta<Veiculo>(v => v.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<Empresa> CarregarEmpresas()
        {
            return new EspecificacaoDireta<Empresa>(e => e.Apagado.Equals("F"));
        }        

        public static IEspecificacao<VeiculosUsuario> CarregarVeiculosPorUsuario(int codigoUsuario)
        {
            return new EspecificacaoDireta<VeiculosUsuario>(fd => fd.CodigoUsuario == codigoUsuario);
        }

        /// <summary>
        /// Matches several campo codes at once through Contains; an empty array matches nothing.
        /// </summary>
        public static IEspecificacao<TabelaVerticalRepositorio> CarregarDescricaoPorEmpresaTabelaCampoChave(int codigoTabela, int[] codigoCampoRetorno)
        {
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(s => s.Apagado.Equals("F") && s.CodigoTabela == codigoTabela && codigoCampoRetorno.Contains(s.CodigoCampo));
        }

        public static IEspecificacao<TabelaVerticalRepositorio> CarregarCodigosPorEmpresaTabelaCampoChave(int codigoTabela, int codigoCampoChave)
        {
            // Same filter as above but for a single key campo code.
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(s => s.Apagado.Equals("F") && s.CodigoTabela == codigoTabela && s.CodigoCampo == codigoCampoChave);
        }
    }
}
