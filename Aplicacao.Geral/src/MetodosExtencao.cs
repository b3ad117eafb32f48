using System.Collections.Generic;
using AutoMapper;

namespace Aplicacao.Geral
{
    public static class MetodosExtencao
    {
        /// <summary>
        /// metodo que converte
        /// </summary>
        /// <param name="entrada">item de entrada</param>
        /// <returns>Retorno de outro tipo</returns>
        public static TRetorno MapearPara<TRetorno>(this object entrada) where TRetorno : class,new()
        {
            // Uses the static AutoMapper configuration, so a map from the runtime type of entrada
            // to TRetorno must already be registered or the call throws.
            return Mapper.Map<TRetorno>(entrada);
        }

        /// <summary>
        /// metodo que converte uma lista de um tipo em uma lista de outro tipo
        /// </summary>
        /// <param name="itensEntrada">Itens de entrada</param>
        /// <returns>Itens convertidos para outro tipo</returns>
        public static IEnumerable<TRetorno> MapearListaPara<TRetorno>(this IEnumerable<object> itensEntrada) where TRetorno : class,new()
        {
            // Maps the whole sequence in one call; each element needs a registered map from its
            // runtime type to TRetorno.
            return Mapper.Map<IEnumerable<TRetorno>>(itensEntrada);
        }
    }
}
