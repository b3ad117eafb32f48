using System;
using System.Linq.Expressions;

namespace Dominio.Geral.Especificacoes
{
    /// <summary>
    /// Base das regras de consulta: cada especificação devolve o predicado que a entidade satisfaz.
    /// &amp; e | juntam duas especificações num só predicado (AndAlso / OrElse) sobre o mesmo
    /// parâmetro, que o EF traduz para SQL.
    /// </summary>
    public abstract class Especificacao<TEntidade> : IEspecificacao<TEntidade>
        where TEntidade : class
    {
        public abstract Expression<Func<TEntidade, bool>> Satisfeita();

        #region Operadores

        public static Especificacao<TEntidade> operator &(Especificacao<TEntidade> esquerda, Especificacao<TEntidade> direita)
        {
            return new EspecificacaoDireta<TEntidade>(Juntar(esquerda.Satisfeita(), direita.Satisfeita(), Expression.AndAlso));
        }

        public static Especificacao<TEntidade> operator |(Especificacao<TEntidade> esquerda, Especificacao<TEntidade> direita)
        {
            return new EspecificacaoDireta<TEntidade>(Juntar(esquerda.Satisfeita(), direita.Satisfeita(), Expression.OrElse));
        }

        /// <summary>
        /// O corpo da direita passa a usar o parâmetro da esquerda, para que o predicado final
        /// tenha um só parâmetro.
        /// </summary>
        private static Expression<Func<TEntidade, bool>> Juntar(Expression<Func<TEntidade, bool>> esquerda,
            Expression<Func<TEntidade, bool>> direita, Func<Expression, Expression, BinaryExpression> juncao)
        {
            var parametro = esquerda.Parameters[0];
            var corpoDireita = new TrocaParametro(direita.Parameters[0], parametro).Visit(direita.Body);

            return Expression.Lambda<Func<TEntidade, bool>>(juncao(esquerda.Body, corpoDireita), parametro);
        }

        private class TrocaParametro : ExpressionVisitor
        {
            private readonly ParameterExpression _de;
            private readonly ParameterExpression _para;

            public TrocaParametro(ParameterExpression de, ParameterExpression para)
            {
                _de = de;
                _para = para;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == _de ? _para : base.VisitParameter(node);
            }
        }

        #endregion
    }
}
