// Stands in for AutoMapper's old static API: one registered map between a source and a destination type.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace AutoMapper.Internal
{
    internal sealed class MapaTipos
    {
        private static readonly ConcurrentDictionary<Type, MemberInfo[]> Leitura = new ConcurrentDictionary<Type, MemberInfo[]>();
        private static readonly ConcurrentDictionary<Type, MemberInfo[]> Escrita = new ConcurrentDictionary<Type, MemberInfo[]>();
        private readonly ConcurrentDictionary<string, List<MemberInfo>> _caminhos = new ConcurrentDictionary<string, List<MemberInfo>>();

        public MapaTipos(Type origem, Type destino)
        {
            Origem = origem;
            Destino = destino;
        }

        public Type Origem { get; private set; }
        public Type Destino { get; private set; }

        /// <summary>
        /// Regras do ForMember por nome do membro de destino: null ignora o membro, senão calcula o valor da origem.
        /// </summary>
        public ConcurrentDictionary<string, Func<object, object>> Regras { get; } = new ConcurrentDictionary<string, Func<object, object>>(StringComparer.OrdinalIgnoreCase);

        public object Mapear(object origem, object destino)
        {
            if (destino == null)
                destino = Activator.CreateInstance(Destino, true);

            foreach (var membro in Escrita.GetOrAdd(Destino, MembrosEscrita))
            {
                Func<object, object> regra;
                object valor;
                if (Regras.TryGetValue(membro.Name, out regra))
                {
                    if (regra == null)
                        continue;
                    valor = regra(origem);
                }
                else
                {
                    var caminho = _caminhos.GetOrAdd(membro.Name, nome => Caminho(Origem, nome));
                    if (caminho == null)
                        continue;
                    valor = origem;
                    foreach (var passo in caminho)
                        valor = valor == null ? null : Obter(passo, valor);
                }

                var tipo = TipoDe(membro);
                var atual = !tipo.IsValueType && tipo != typeof(string) && PodeLer(membro) ? Obter(membro, destino) : null;
                Definir(membro, destino, Mapper.Converter(valor, tipo, atual));
            }
            return destino;
        }

        /// <summary>
        /// Membro da origem de mesmo nome ou, não havendo, o caminho achatado: ClienteNome lê Cliente.Nome.
        /// </summary>
        private static List<MemberInfo> Caminho(Type tipo, string nome)
        {
            var membros = Leitura.GetOrAdd(tipo, MembrosLeitura);
            var direto = membros.FirstOrDefault(m => string.Equals(m.Name, nome, StringComparison.OrdinalIgnoreCase));
            if (direto != null)
                return new List<MemberInfo> { direto };

            foreach (var membro in membros.Where(m => nome.Length > m.Name.Length && nome.StartsWith(m.Name, StringComparison.OrdinalIgnoreCase)))
            {
                var resto = Caminho(TipoDe(membro), nome.Substring(membro.Name.Length));
                if (resto != null)
                {
                    resto.Insert(0, membro);
                    return resto;
                }
            }
            return null;
        }

        private static MemberInfo[] MembrosLeitura(Type tipo)
        {
            return tipo.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetGetMethod() != null && p.GetIndexParameters().Length == 0).Cast<MemberInfo>()
                .Concat(tipo.GetFields(BindingFlags.Public | BindingFlags.Instance)).ToArray();
        }

        private static MemberInfo[] MembrosEscrita(Type tipo)
        {
            return tipo.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetSetMethod() != null && p.GetIndexParameters().Length == 0).Cast<MemberInfo>()
                .Concat(tipo.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsInitOnly)).ToArray();
        }

        private static Type TipoDe(MemberInfo membro)
        {
            var propriedade = membro as PropertyInfo;
            return propriedade != null ? propriedade.PropertyType : ((FieldInfo)membro).FieldType;
        }

        private static bool PodeLer(MemberInfo membro)
        {
            var propriedade = membro as PropertyInfo;
            return propriedade == null || propriedade.GetGetMethod() != null;
        }

        private static object Obter(MemberInfo membro, object objeto)
        {
            var propriedade = membro as PropertyInfo;
            return propriedade != null ? propriedade.GetValue(objeto, null) : ((FieldInfo)membro).GetValue(objeto);
        }

        private static void Definir(MemberInfo membro, object objeto, object valor)
        {
            var propriedade = membro as PropertyInfo;
            if (propriedade != null)
                propriedade.SetValue(objeto, valor, null);
            else
                ((FieldInfo)membro).SetValue(objeto, valor);
        }
    }
}
