/*
 * Builds the query predicates the data services pass to CarregarPorEspecificacoes, each one a
 * lambda wrapped in EspecificacaoDireta. Most filter one entity by a single key;
 * CarregarCoordenadas has a single-code overload and a list overload.
 */
using Contexto.Operacao.Entidades;
using Dominio.Geral.Especificacoes;
using System.Collections.Generic;

namespace Dominio.ListaExclusao.Especificacao
{
    public static class ListaExclusaoEspecificacao
    {
        public static Especificacao<Projeto> CarregarFCVs(int codigoEmpresa)
        {
            // Keeps only the company's projects whose Apagado flag equals the string "F"; any
            // other flag value is excluded.
            return new EspecificacaoDireta<Projeto>(l => l.CodigoEmpresa == codigoEmpresa && l.Apagado == "F");
        }

        public static Especificacao<TerminalCoordenadas> CarregarCoordenadas(int codigoGrupoEntidade)
        {
            return new EspecificacaoDireta<TerminalCoordenadas>(l => l.CodigoGrupoEntidade == codigoGrupoEntidade);
        }

        public static Especificacao<ProjetoLinha> CarregarProjetoLinhaEnlaceComListaExclusaoEntidades(int codigoProjetoFCV)
        {
            return new EspecificacaoDireta<ProjetoLinha>(l => l.CodigoProjeto == codigoProjetoFCV);
        }

        public static Especificacao<ProjetoEnlaceExclusao> CarregarProjetoListaExclusao(int codigoProjetoEnlace)
        {
            return new EspecificacaoDireta<ProjetoEnlaceExclusao>(l => l.CodigoProjetoEnlace == codigoProjetoEnlace);
        }

        public static Especificacao<FormaCoordenada> CarregarCoordenadasPorForma(int codigoForma)
        {
            return new EspecificacaoDireta<FormaCoordenada>(l => l.CodigoForma == codigoForma);
        }

        /// <summary>
        /// Returns the IEspecificacao interface, unlike the other builders, which return
        /// Especificacao.
        /// </summary>
        public static IEspecificacao<TerminalCoordenadas> CarregarCoordenadas(List<int> lista)
        {
            // The lambda captures the list itself, so codes added or removed before the query runs
            // change its result; the batching caller sizes each list before passing it here.
            return new EspecificacaoDireta<TerminalCoordenadas>(l => lista.Contains(l.CodigoGrupoEntidade));
        }

        
    }
}
