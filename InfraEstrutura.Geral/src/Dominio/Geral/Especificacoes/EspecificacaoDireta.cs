using System;
using System.Linq.Expressions;

namespace Dominio.Geral.Especificacoes
{
    /// <summary>
    /// Especificação dada diretamente pelo predicado.
    /// </summary>
    public class EspecificacaoDireta<TEntidade> : Especificacao<TEntidade>
        where TEntidade : class
    {
        private readonly Expression<Func<TEntidade, bool>> _predicado;

        /// <summary>
        /// The predicate is stored and returned exactly as given, with no check or composition; a
        /// null stays null.
        /// </summary>
        public EspecificacaoDireta(Expression<Func<TEntidade, bool>> predicado)
        {
            _predicado = predicado;
        }

        public override Expression<Func<TEntidade, bool>> Satisfeita()
        {
            return _predicado;
        }
    }
}
