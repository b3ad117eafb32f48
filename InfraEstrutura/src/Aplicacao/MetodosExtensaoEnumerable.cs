using System;
using System.Collections.Generic;

namespace InfraEstrutura.Aplicacao
{
    /// <summary>
    /// ForEach de List para qualquer sequência (coleções de entidades, resultados mapeados).
    /// </summary>
    public static class MetodosExtensaoEnumerable
    {
        public static void ForEach<T>(this IEnumerable<T> itens, Action<T> acao)
        {
            foreach (var item in itens)
                acao(item);
        }
    }
}
