/*
 * Builds query filters for line-editor entities. Each method wraps one lambda in an
 * EspecificacaoDireta and returns it as either Especificacao<T> or IEspecificacao<T>. The filters
 * combine equality on company, line, link, deviation or shape codes with string flags compared to
 * literals, such as Apagado == "F" and Ativo == "T". Some also add a validity cutoff against
 * DateTime.Now. Each method only creates a specification object.
 */
using Contexto.EditorLinhas.Entidades;
using Dominio.Geral.Especificacoes;
using System;
using System.Linq.Expressions;

namespace Dominio.EditorLinhas.Especificacao
{
    public static class EditorLinhasEspecificacao
    {
        /// <summary>
        /// Keeps one company's lines whose Apagado flag is "F", with no check on Ativo or on
        /// validity dates.
        /// </summary>
        public static Especificacao<Linha> CarregarLinhas(int codigoEmpresa)
        {
            return new EspecificacaoDireta<Linha>(l => 
                    l.Codigoempresa == codigoEmpresa &&
                    l.Apagado == "F");
        }

        /// <summary>
        /// Like CarregarLinhas, but also drops lines whose VigenciaAte has passed, while a null
        /// VigenciaAte counts as open-ended. DateTime.Now is read inside the lambda, so the cutoff
        /// is the time the filter runs. A VigenciaAte of yesterday is excluded and one of tomorrow
        /// is kept.
        /// </summary>
        public static Especificacao<Linha> CarregarLinhasAivasEdicao(int codigoEmpresa)
        {
            return new EspecificacaoDireta<Linha>(l =>
                    l.Codigoempresa == codigoEmpresa &&
                    l.Apagado == "F" &&
                    (l.VigenciaAte == null || l.VigenciaAte.Value > DateTime.Now));
        }

        /// <summary>
        /// Filters Forma rows by Apagado "F" only, with no company or line restriction.
        /// </summary>
        public static Especificacao<Forma> CarregarEntidades()
        {
            return new EspecificacaoDireta<Forma>(l =>
                    l.Apagado == "F");
        }


        /// <summary>
        /// Matches a single line by code but still requires the company code and Apagado "F", so a
        /// line from another company yields no row.
        /// </summary>
        public static Especificacao<Linha> CarregarLinhaPorCodigoLinha(int codigoEmpresa, int codigoLinha)
        {
            return new EspecificacaoDireta<Linha>(l =>
                    l.Codigoempresa == codigoEmpresa &&
                    l.Apagado == "F" &&
                    l.Codigo == codigoLinha);
        }        

        /// <summary>
        /// Selects every coordinate of one shape, with no Apagado check.
        /// </summary>
        public static Especificacao<FormaCoordenada> CarregarCoordenadasPorForma(int codigoForma)
        {
            return new EspecificacaoDireta<FormaCoordenada>(l =>
                    l.CodigoForma == codigoForma);
        }

        public static Especificacao<TerminalCoordenadas> CarregarTerminais(int codigoEmpresa)
        {
            return new EspecificacaoDireta<TerminalCoordenadas>(l =>
                    l.CodigoEmpresa == codigoEmpresa);
        }

        /// <summary>
        /// This overload works on TerminaisLinhas rather than TerminalCoordenadas, and both company
        /// and line codes must match.
        /// </summary>
        public static Especificacao<TerminaisLinhas> CarregarTerminais(int codigoEmpresa, int codigoLinha)
        {
            return new EspecificacaoDireta<TerminaisLinhas>(l =>
                    l.CodigoEmpresa == codigoEmpresa &&
                    l.CodigoLinha == codigoLinha);
        }

        /// <summary>
        /// Returns a line's links with Apagado "F" whatever their Ativo flag, whereas
        /// CarregarEnlacesPorLinha also requires Ativo "T".
        /// </summary>
        public static Especificacao<LinhaEnlace> CarregarEnlaces(int codigoLinha)
        {
            return new EspecificacaoDireta<LinhaEnlace>(l => l.Apagado == "F" &&
                                                             l.CodigoLinha == codigoLinha);
        }

        public static IEspecificacao<EnlaceDesvio> CarregarDesviosPorEnlace(int codigoEnlace)
        {
            return new EspecificacaoDireta<EnlaceDesvio>(l => l.Apagado == "F" &&
                                                              l.CodigoEnlace == codigoEnlace);
        }

        public static IEspecificacao<EnlaceDesvioPonto> CarregarPontosPorDesvio(int codigoDesvio)
        {
            return new EspecificacaoDireta<EnlaceDesvioPonto>(l => l.CodigoDesvio == codigoDesvio);
        }


        public static IEspecificacao<LinhaEnlaceExclusao> CarregarListaExclusaoPorEnlace(int codigoEnlace)
        {
            return new EspecificacaoDireta<LinhaEnlaceExclusao>(l => l.Apagado == "F" &&
                                                              l.CodigoEnlace == codigoEnlace);
        }


        public static IEspecificacao<LinhaEnlacePontoOnibus> CarregarListaPontoOnibusPorEnlace(int codigoEnlace)
        {
            return new EspecificacaoDireta<LinhaEnlacePontoOnibus>(l => l.CodigoEnlace == codigoEnlace);
        }

        /// <summary>
        /// Checks the link code together with its line code, so a link code paired with the wrong
        /// line matches nothing.
        /// </summary>
        public static Especificacao<LinhaEnlace> CarregarEnlacePorCodigo(int codigoEnlace, int codigoLinha)
        {
            return new EspecificacaoDireta<LinhaEnlace>(l => l.Codigo == codigoEnlace &&
                                                         l.Apagado == "F" &&
                                                         l.CodigoLinha == codigoLinha);
        }

        public static IEspecificacao<LinhaEntidade> CarregarEntidadesPorLinha(int codigoLinha)
        {
            return new EspecificacaoDireta<LinhaEntidade>(l => l.Apagado == "F" &&
                                                               l.CodigoLinha == codigoLinha);
        }


        public static IEspecificacao<LinhaEnlace> CarregarEnlacesPorLinha(int codigoLinha)
        {
            return new EspecificacaoDireta<LinhaEnlace>(l => l.Apagado == "F" &&
                                                               l.CodigoLinha == codigoLinha && l.Ativo == "T");
        }

        public static IEspecificacao<Rotograma> CarregarRotogramasPorLinha(int codigoLinha)
        {
            return new EspecificacaoDireta<Rotograma>(l => l.Apagado == "F" &&
                                                               l.CodigoLinha == codigoLinha);
        }

        /// <summary>
        /// Keeps rotograms with Apagado "F" and a VigenciaAte later than DateTime.Now, read when
        /// the filter runs.
        /// </summary>
        public static IEspecificacao<Rotograma> CarregarRotogramasVigentesPorLinha(int codigoLinha)
        {
            return new EspecificacaoDireta<Rotograma>(l => l.Apagado == "F" &&
                                                            l.CodigoLinha == codigoLinha &&
                                                            l.VigenciaAte > DateTime.Now);
        }

        /// <summary>
        /// Looks up a deviation by code alone, without the Apagado check used in
        /// CarregarDesviosPorEnlace.
        /// </summary>
        public static IEspecificacao<EnlaceDesvio> CarregarDesvioPorCodigo(int codigoDesvio)
        {
            return new EspecificacaoDireta<EnlaceDesvio>(l => l.Codigo == codigoDesvio);
        }

        /// <summary>
        /// Goes through the Repositorio navigation property, so both the per-line row and its
        /// repository must have Apagado "F".
        /// </summary>
        public static IEspecificacao<TabelaVerticalRepositorioLinha> CarregarTabVertRepLinhasPorLinha(int codigoLinha)
        {
            return new EspecificacaoDireta<TabelaVerticalRepositorioLinha>(l => (l.CodigoLinha == codigoLinha) && (l.Apagado == "F") && (l.Repositorio.Apagado == "F"));
        }

        /// <summary>
        /// Buscar classes ativas por linha.
        /// </summary>
        public static IEspecificacao<LinhaTabela> CarregarFcvsAtivasPorLinha(int codigoLinha)
        {
            // A LinhaTabela counts as active while DataHoraFimRealizado has no value, and there is
            // no Apagado check.
            return new EspecificacaoDireta<LinhaTabela>(f => f.CodigoLinha == codigoLinha && !f.DataHoraFimRealizado.HasValue);
        }

        public static IEspecificacao<TabelaVerticalRepositorio> CarregarTabVertRepositorioPorGrupo(int codigoGrupo)
        {
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(l => l.CodigoGrupo == codigoGrupo && l.Apagado == "F");
        }

        /// <summary>
        /// Builds a duplicate check from a line's Identificador, Descricao and Codigoempresa, where
        /// identifier and description must both equal the given ones. A null linha throws on the
        /// first access. Members of linha are read when the filter runs, so later changes to that
        /// object change the result.
        /// </summary>
        public static IEspecificacao<Linha> CarregarLinhasPorIdentificadorOUDescricao(Linha linha)
        {
            // A code of zero or less takes the new-line branch. It looks only at rows with Ativo
            // "F" and a non-null VigenciaAte and excludes nothing by code.
            if (linha.Codigo <= 0)
            {
               return new EspecificacaoDireta<Linha>(l => l.Identificador == linha.Identificador &&
                                                           l.Descricao == linha.Descricao &&
                                                           l.Apagado == "F" &&
                                                           l.Ativo == "F" &&
                                                           l.VigenciaAte != null &&
                                                           l.Codigoempresa == linha.Codigoempresa);
            }
            else
            {
               // For an existing line, only rows with a null VigenciaAte are compared and the line
               // itself is excluded, and a set CodigoLinhaOrigem excludes that origin row too. For
               // example, Codigo 10 with origin 7 skips rows 10 and 7, while a row 12 with the
               // same identifier and description still matches.
               if (linha.CodigoLinhaOrigem != null)
               {
                    return new EspecificacaoDireta<Linha>(l => l.Identificador == linha.Identificador &&
                                                                l.Descricao == linha.Descricao &&
                                                                l.Apagado == "F" &&
                                                                l.VigenciaAte == null &&
                                                                l.Codigo != linha.Codigo &&
                                                                l.Codigo != linha.CodigoLinhaOrigem.Value &&
                                                                l.Codigoempresa == linha.Codigoempresa);
               }
               else
               {
                    // Without an origin code, only the line's own code is excluded.
                    return new EspecificacaoDireta<Linha>(l => l.Identificador == linha.Identificador &&
                                                                l.Descricao == linha.Descricao &&
                                                                l.Apagado == "F" &&
                                                                l.VigenciaAte == null &&
                                                                l.Codigo != linha.Codigo &&
                                                                l.Codigoempresa == linha.Codigoempresa);
               }  
            }
        }


        public static IEspecificacao<LinhaEnlaceItinerario> CarregarItinerarioPorEnlace(int codigoEnlace)
        {
            return new EspecificacaoDireta<LinhaEnlaceItinerario>(l => l.CodigoEnlace == codigoEnlace);
        }
    }
}
