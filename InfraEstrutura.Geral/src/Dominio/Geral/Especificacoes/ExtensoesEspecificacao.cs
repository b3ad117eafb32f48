using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Dominio.Geral.Especificacoes
{
    /// <summary>
    /// Verificação de uma entidade em memória contra a especificação, sem passar pelo banco.
    /// </summary>
    public static class ExtensoesEspecificacao
    {
        /// <summary>
        /// True quando a entidade satisfaz o predicado. O predicado é compilado uma vez por
        /// expressão e guardado enquanto a expressão existir.
        /// </summary>
        public static bool Satisfazer<TEntidade>(this IEspecificacao<TEntidade> especificacao, TEntidade entidade)
        {
            return Compilados<TEntidade>.Tabela.GetValue(especificacao.Satisfeita(), predicado => predicado.Compile())(entidade);
        }

        private static class Compilados<TEntidade>
        {
            internal static readonly ConditionalWeakTable<Expression<Func<TEntidade, bool>>, Func<TEntidade, bool>> Tabela =
                new ConditionalWeakTable<Expression<Func<TEntidade, bool>>, Func<TEntidade, bool>>();
        }
    }
}
