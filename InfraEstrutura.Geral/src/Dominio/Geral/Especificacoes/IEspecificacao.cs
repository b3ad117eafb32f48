using System;
using System.Linq.Expressions;

namespace Dominio.Geral.Especificacoes
{
    /// <summary>
    /// Regra de consulta: o predicado que uma entidade deve satisfazer.
    /// </summary>
    public interface IEspecificacao<TEntidade>
    {
        Expression<Func<TEntidade, bool>> Satisfeita();
    }
}
