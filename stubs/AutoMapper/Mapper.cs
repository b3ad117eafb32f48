// Stands in for AutoMapper's old static API (Mapper.CreateMap / Mapper.Map), which the served AutoMapper versions dropped.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using AutoMapper.Internal;

namespace AutoMapper
{
    /// <summary>
    /// Registro estático dos mapas entre tipos: copia membros de mesmo nome (sem diferenciar maiúsculas),
    /// achata caminhos (ClienteNome ← Cliente.Nome), converte tipos compatíveis, anuláveis e enums e mapeia
    /// objetos aninhados e coleções pelos mapas registrados dos seus tipos.
    /// </summary>
    public static class Mapper
    {
        private static readonly ConcurrentDictionary<Tuple<Type, Type>, MapaTipos> Mapas = new ConcurrentDictionary<Tuple<Type, Type>, MapaTipos>();

        /// <summary>
        /// Registra o mapa de TSource para TDestination; chamado de novo, devolve o mesmo mapa e soma a configuração.
        /// </summary>
        public static MappingExpression<TSource, TDestination> CreateMap<TSource, TDestination>()
        {
            var mapa = Mapas.GetOrAdd(Tuple.Create(typeof(TSource), typeof(TDestination)), par => new MapaTipos(par.Item1, par.Item2));
            return new MappingExpression<TSource, TDestination>(mapa);
        }

        /// <summary>
        /// Mapeia pelo tipo em tempo de execução de source.
        /// </summary>
        public static TDestination Map<TDestination>(object source)
        {
            return (TDestination)MapearRaiz(source, source == null ? typeof(object) : source.GetType(), typeof(TDestination), null);
        }

        public static TDestination Map<TSource, TDestination>(TSource source)
        {
            return (TDestination)MapearRaiz(source, typeof(TSource), typeof(TDestination), null);
        }

        /// <summary>
        /// Preenche o destino existente (ou um novo, quando nulo) e o devolve.
        /// </summary>
        public static TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
        {
            return (TDestination)MapearRaiz(source, typeof(TSource), typeof(TDestination), destination);
        }

        private static object MapearRaiz(object origem, Type tipoOrigem, Type tipoDestino, object destino)
        {
            if (origem == null || (EhColecao(tipoDestino) && origem is IEnumerable))
                return Converter(origem, tipoDestino, destino);

            var mapa = Encontrar(origem.GetType(), tipoDestino) ?? Encontrar(tipoOrigem, tipoDestino);
            if (mapa == null)
                throw SemMapa(origem.GetType(), tipoDestino);
            return mapa.Mapear(origem, destino);
        }

        private static MapaTipos Encontrar(Type origem, Type destino)
        {
            MapaTipos mapa;
            for (var tipo = origem; tipo != null; tipo = tipo.BaseType)
                if (Mapas.TryGetValue(Tuple.Create(tipo, destino), out mapa))
                    return mapa;
            return null;
        }

        /// <summary>
        /// Converte um valor para o tipo de destino; atual é o valor que o destino já tem, reaproveitado por
        /// objetos e coleções.
        /// </summary>
        internal static object Converter(object valor, Type tipoDestino, object atual)
        {
            if (valor == null)
                return EhColecao(tipoDestino) ? MapearColecao(new object[0], tipoDestino, atual)
                    : tipoDestino.IsValueType ? Activator.CreateInstance(tipoDestino) : null;

            var mapa = Encontrar(valor.GetType(), tipoDestino);
            if (mapa != null)
                return mapa.Mapear(valor, tipoDestino.IsInstanceOfType(atual) ? atual : null);
            if (EhColecao(tipoDestino) && valor is IEnumerable)
                return MapearColecao((IEnumerable)valor, tipoDestino, atual);
            if (tipoDestino.IsInstanceOfType(valor))
                return valor;

            var alvo = Nullable.GetUnderlyingType(tipoDestino) ?? tipoDestino;
            if (alvo.IsEnum)
            {
                if (valor is string || (valor is Enum && Enum.IsDefined(alvo, valor.ToString())))
                    return Enum.Parse(alvo, valor.ToString(), true);
                return Enum.ToObject(alvo, System.Convert.ChangeType(valor, Enum.GetUnderlyingType(alvo)));
            }
            if (alvo == typeof(string))
                return valor.ToString();
            if (valor is IConvertible && typeof(IConvertible).IsAssignableFrom(alvo))
                return System.Convert.ChangeType(valor, alvo);

            throw SemMapa(valor.GetType(), tipoDestino);
        }

        private static InvalidOperationException SemMapa(Type origem, Type destino)
        {
            return new InvalidOperationException(string.Format("Missing map from {0} to {1}. Create it with Mapper.CreateMap<{2}, {3}>().",
                origem.FullName, destino.FullName, origem.Name, destino.Name));
        }

        private static bool EhColecao(Type tipo)
        {
            return tipo != typeof(string) && typeof(IEnumerable).IsAssignableFrom(tipo);
        }

        /// <summary>
        /// Mapeia item a item; uma coleção de destino já existente e gravável é limpa e preenchida, senão
        /// cria-se um array, uma List ou o próprio tipo de destino.
        /// </summary>
        private static object MapearColecao(IEnumerable itens, Type tipoDestino, object atual)
        {
            var tipoItem = TipoItem(tipoDestino);
            var valores = itens.Cast<object>().Select(item => Converter(item, tipoItem, null)).ToList();

            if (tipoDestino.IsArray)
            {
                var vetor = Array.CreateInstance(tipoItem, valores.Count);
                for (int i = 0; i < valores.Count; i++)
                    vetor.SetValue(valores[i], i);
                return vetor;
            }

            var tipoColecao = typeof(ICollection<>).MakeGenericType(tipoItem);
            var colecao = atual;
            if (colecao != null && tipoDestino.IsInstanceOfType(colecao) && tipoColecao.IsInstanceOfType(colecao)
                && !(bool)tipoColecao.GetProperty("IsReadOnly").GetValue(colecao, null))
                tipoColecao.GetMethod("Clear").Invoke(colecao, null);
            else if (tipoDestino.IsAssignableFrom(typeof(List<>).MakeGenericType(tipoItem)))
                colecao = Activator.CreateInstance(typeof(List<>).MakeGenericType(tipoItem));
            else
                colecao = Activator.CreateInstance(tipoDestino);

            var adicionar = tipoColecao.GetMethod("Add");
            foreach (var valor in valores)
                adicionar.Invoke(colecao, new[] { valor });
            return colecao;
        }

        private static Type TipoItem(Type tipoColecao)
        {
            if (tipoColecao.IsArray)
                return tipoColecao.GetElementType();
            if (tipoColecao.IsGenericType && tipoColecao.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                return tipoColecao.GetGenericArguments()[0];
            var enumeravel = tipoColecao.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumeravel == null ? typeof(object) : enumeravel.GetGenericArguments()[0];
        }
    }
}
