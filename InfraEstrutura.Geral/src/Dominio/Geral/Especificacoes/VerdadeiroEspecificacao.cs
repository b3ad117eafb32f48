using System;
using System.Linq.Expressions;

namespace Dominio.Geral.Especificacoes
{
    /// <summary>
    /// Especificação que toda entidade satisfaz: o ponto de partida que &amp;= vai restringindo.
    /// </summary>
    public class VerdadeiroEspecificacao<TEntidade> : Especificacao<TEntidade>
        where TEntidade : class
    {
        public override Expression<Func<TEntidade, bool>> Satisfeita()
        {
            return t => true;
        }
    }
}
