using System;
using System.Linq;
using System.Linq.Expressions;

namespace Dominio.Geral.Especificacoes
{
    /// <summary>
    /// Junção de predicados montados em laço (um critério por item de uma lista) antes de virarem
    /// especificação.
    /// </summary>
    public static class ExtensoesExpressao
    {
        /// <summary>
        /// Junta os corpos das duas expressões com a junção dada (Expression.Or, Expression.And,
        /// ...), sobre os parâmetros da primeira, que o EF traduz para SQL.
        /// </summary>
        public static Expression<T> Compose<T>(this Expression<T> primeira, Expression<T> segunda, Func<Expression, Expression, Expression> juncao)
        {
            var mapa = primeira.Parameters
                .Select((parametro, indice) => new { parametro, segundo = segunda.Parameters[indice] })
                .ToDictionary(p => p.segundo, p => p.parametro);

            var corpoSegunda = new TrocaParametros(mapa).Visit(segunda.Body);

            return Expression.Lambda<T>(juncao(primeira.Body, corpoSegunda), primeira.Parameters);
        }

        private class TrocaParametros : ExpressionVisitor
        {
            private readonly System.Collections.Generic.Dictionary<ParameterExpression, ParameterExpression> _mapa;

            public TrocaParametros(System.Collections.Generic.Dictionary<ParameterExpression, ParameterExpression> mapa)
            {
                _mapa = mapa;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                ParameterExpression substituto;
                return _mapa.TryGetValue(node, out substituto) ? substituto : base.VisitParameter(node);
            }
        }
    }
}
