// Stands in for System.Web.Http.OData (OData v3 query options): turns $filter and $orderby texts into LINQ expressions.
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace System.Web.Http.OData.Query
{
    /// <summary>
    /// Recursive-descent parser for OData v3 expressions over the element type of a query. The trees
    /// hold only members of the entities and of the framework (string, Math, DateTime,
    /// Enumerable), so Entity Framework can translate them. Over in-memory queries a member or
    /// function of a null value gives null instead of throwing.
    /// </summary>
    internal class AnalisadorExpressao
    {
        private static readonly Type[] OrdemNumerica =
        {
            typeof(sbyte), typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint),
            typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal)
        };

        private readonly LeitorExpressao leitor;
        private readonly ParameterExpression parametro;
        private readonly Dictionary<string, ParameterExpression> variaveis = new Dictionary<string, ParameterExpression>();
        private readonly bool propagarNulos;

        private AnalisadorExpressao(string texto, IQueryable consulta)
        {
            leitor = new LeitorExpressao(texto);
            parametro = Expression.Parameter(consulta.ElementType, "$it");
            // Null propagation is on only for EnumerableQuery. The library's default turns it off
            // only for Entity Framework providers and turns it on for every other provider.
            propagarNulos = consulta is EnumerableQuery;
        }

        #region Aplicacao

        internal static IQueryable Filtrar(IQueryable consulta, string filtro)
        {
            // No validation settings are applied here. The library by default rejects filters that
            // exceed its node-count and any/all nesting limits before binding them.
            var analisador = new AnalisadorExpressao(filtro, consulta);
            Expression corpo = analisador.ParaBooleano(analisador.LerOu());
            analisador.leitor.EsperarFim();
            return consulta.Provider.CreateQuery(Expression.Call(typeof(Queryable), "Where", new[] { consulta.ElementType },
                consulta.Expression, Expression.Quote(Expression.Lambda(corpo, analisador.parametro))));
        }

        /// <summary>
        /// Comma list of keys, each an expression ("Nome", "Setor/Codigo", "tolower(Nome)")
        /// optionally followed by asc or desc.
        /// </summary>
        internal static IQueryable Ordenar(IQueryable consulta, string ordenacao)
        {
            if (string.IsNullOrWhiteSpace(ordenacao))
                return consulta;

            var analisador = new AnalisadorExpressao(ordenacao, consulta);
            var chaves = new List<KeyValuePair<Expression, bool>>();
            do
            {
                Expression chave = analisador.LerOu();
                bool descendente = analisador.leitor.Aceitar("desc");
                if (!descendente)
                    analisador.leitor.Aceitar("asc");
                chaves.Add(new KeyValuePair<Expression, bool>(chave, descendente));
            }
            while (analisador.leitor.Aceitar(","));
            analisador.leitor.EsperarFim();

            for (int i = 0; i < chaves.Count; i++)
                consulta = Ordenar(consulta, Expression.Lambda(chaves[i].Key, analisador.parametro), i == 0, chaves[i].Value);
            return consulta;
        }

        /// <summary>
        /// Orders a database query that is not ordered yet by its [Key] properties, or by all its
        /// simple mapped properties when none is marked; in-memory queries are paged as they are.
        /// </summary>
        internal static IQueryable OrdenarPorChaves(IQueryable consulta)
        {
            var ultima = consulta.Expression as MethodCallExpression;
            // In-memory queries, and queries whose last call is already OrderBy or ThenBy, are
            // returned unchanged. The library's stable ordering also orders in-memory sources and
            // appends the key properties that are not yet ordered.
            if (consulta is EnumerableQuery || (ultima != null && (ultima.Method.Name.StartsWith("OrderBy") || ultima.Method.Name.StartsWith("ThenBy"))))
                return consulta;

            PropertyInfo[] propriedades = consulta.ElementType.GetProperties();
            List<PropertyInfo> chaves = propriedades.Where(p => p.IsDefined(typeof(KeyAttribute), true)).ToList();
            if (chaves.Count == 0)
                chaves = propriedades.Where(p => EhSimples(p.PropertyType) && p.CanWrite && !p.IsDefined(typeof(NotMappedAttribute), true)).ToList();

            var item = Expression.Parameter(consulta.ElementType, "$it");
            for (int i = 0; i < chaves.Count; i++)
                consulta = Ordenar(consulta, Expression.Lambda(Expression.Property(item, chaves[i]), item), i == 0, false);
            return consulta;
        }

        internal static IQueryable Paginar(IQueryable consulta, string metodo, int quantidade)
        {
            return consulta.Provider.CreateQuery(Expression.Call(typeof(Queryable), metodo, new[] { consulta.ElementType },
                consulta.Expression, Expression.Constant(quantidade)));
        }

        internal static int LerInteiro(string valor, string opcao)
        {
            int numero;
            if (!int.TryParse(valor, NumberStyles.None, CultureInfo.InvariantCulture, out numero))
                throw new FormatException(string.Format("O valor '{0}' de {1} não é um inteiro não negativo.", valor, opcao));
            return numero;
        }

        /// <summary>
        /// The T of the IEnumerable&lt;T&gt; a type is or implements; null when there is none.
        /// </summary>
        internal static Type TipoElemento(Type tipo)
        {
            if (tipo == null || tipo == typeof(string))
                return null;
            if (tipo.IsGenericType && tipo.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                return tipo.GetGenericArguments()[0];
            Type sequencia = tipo.GetInterfaces().FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return sequencia == null ? null : sequencia.GetGenericArguments()[0];
        }

        private static IQueryable Ordenar(IQueryable consulta, LambdaExpression chave, bool primeira, bool descendente)
        {
            string metodo = (primeira ? "OrderBy" : "ThenBy") + (descendente ? "Descending" : string.Empty);
            return consulta.Provider.CreateQuery(Expression.Call(typeof(Queryable), metodo, new[] { consulta.ElementType, chave.ReturnType },
                consulta.Expression, Expression.Quote(chave)));
        }

        #endregion

        #region Operadores

        private Expression LerOu()
        {
            Expression esquerda = LerE();
            while (leitor.Aceitar("or"))
                esquerda = Expression.OrElse(ParaBooleano(esquerda), ParaBooleano(LerE()));
            return esquerda;
        }

        private Expression LerE()
        {
            Expression esquerda = LerIgualdade();
            while (leitor.Aceitar("and"))
                esquerda = Expression.AndAlso(ParaBooleano(esquerda), ParaBooleano(LerIgualdade()));
            return esquerda;
        }

        private Expression LerIgualdade()
        {
            Expression esquerda = LerRelacional();
            while (leitor.EhTermo(leitor.Atual, "eq") || leitor.EhTermo(leitor.Atual, "ne"))
            {
                string operador = leitor.Atual.Texto;
                leitor.Avancar();
                esquerda = Binario(operador, esquerda, LerRelacional());
            }
            return esquerda;
        }

        private Expression LerRelacional()
        {
            Expression esquerda = LerAditivo();
            while (new[] { "gt", "ge", "lt", "le" }.Any(o => leitor.EhTermo(leitor.Atual, o)))
            {
                string operador = leitor.Atual.Texto;
                leitor.Avancar();
                esquerda = Binario(operador, esquerda, LerAditivo());
            }
            return esquerda;
        }

        private Expression LerAditivo()
        {
            Expression esquerda = LerMultiplicativo();
            while (leitor.EhTermo(leitor.Atual, "add") || leitor.EhTermo(leitor.Atual, "sub"))
            {
                string operador = leitor.Atual.Texto;
                leitor.Avancar();
                esquerda = Binario(operador, esquerda, LerMultiplicativo());
            }
            return esquerda;
        }

        private Expression LerMultiplicativo()
        {
            Expression esquerda = LerUnario();
            while (new[] { "mul", "div", "mod" }.Any(o => leitor.EhTermo(leitor.Atual, o)))
            {
                string operador = leitor.Atual.Texto;
                leitor.Avancar();
                esquerda = Binario(operador, esquerda, LerUnario());
            }
            return esquerda;
        }

        private Expression LerUnario()
        {
            if (leitor.Aceitar("-"))
                return Expression.Negate(SemEnum(LerUnario()));
            if (leitor.Aceitar("not"))
                return Expression.Not(ParaBooleano(LerUnario()));
            return LerPrimario();
        }

        private Expression LerPrimario()
        {
            LeitorExpressao.Termo termo = leitor.Atual;
            if (termo.Tipo == LeitorExpressao.TipoTermo.Literal)
            {
                leitor.Avancar();
                return Expression.Constant(termo.Valor);
            }
            if (leitor.Aceitar("("))
            {
                Expression interna = LerOu();
                leitor.Esperar(")");
                return interna;
            }
            if (termo.Tipo != LeitorExpressao.TipoTermo.Nome)
                throw leitor.Erro("esperado um valor");

            string nome = leitor.EsperarNome();
            switch (nome)
            {
                case "null":
                    return Expression.Constant(null);
                case "true":
                    return Expression.Constant(true);
                case "false":
                    return Expression.Constant(false);
            }
            if (leitor.EhTermo(leitor.Atual, "("))
                return LerFuncao(nome);
            return LerCaminho(nome);
        }

        /// <summary>
        /// Property path "A/B/C" from the element ($it) or from a lambda variable, with any/all on
        /// collections: "Itens/any(i: i/Codigo eq 1)".
        /// </summary>
        private Expression LerCaminho(string nome)
        {
            ParameterExpression variavel;
            Expression atual = nome == "$it" ? parametro
                : variaveis.TryGetValue(nome, out variavel) ? variavel
                : Membro(parametro, nome);

            while (leitor.Aceitar("/"))
            {
                string segmento = leitor.EsperarNome();
                atual = (segmento == "any" || segmento == "all") && leitor.EhTermo(leitor.Atual, "(")
                    ? LerLambda(atual, segmento)
                    : Membro(atual, segmento);
            }
            return atual;
        }

        private Expression LerLambda(Expression colecao, string operador)
        {
            Type tipoItem = TipoElemento(colecao.Type);
            if (tipoItem == null)
                throw leitor.Erro(string.Format("{0} exige uma coleção", operador));
            string metodo = operador == "any" ? "Any" : "All";

            leitor.Esperar("(");
            if (operador == "any" && leitor.Aceitar(")"))
                return Propagar(colecao, c => Expression.Call(typeof(Enumerable), metodo, new[] { tipoItem }, c));

            string nome = leitor.EsperarNome();
            leitor.Esperar(":");
            ParameterExpression anterior;
            variaveis.TryGetValue(nome, out anterior);
            ParameterExpression variavel = Expression.Parameter(tipoItem, nome);
            variaveis[nome] = variavel;
            Expression corpo = ParaBooleano(LerOu());
            if (anterior != null)
                variaveis[nome] = anterior;
            else
                variaveis.Remove(nome);
            leitor.Esperar(")");

            LambdaExpression predicado = Expression.Lambda(corpo, variavel);
            return Propagar(colecao, c => Expression.Call(typeof(Enumerable), metodo, new[] { tipoItem }, c, predicado));
        }

        private Expression Membro(Expression instancia, string nome)
        {
            PropertyInfo[] propriedades = instancia.Type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // A name that differs only in case is accepted when no exact match exists; OData v3
            // property names are case-sensitive.
            PropertyInfo propriedade = propriedades.FirstOrDefault(p => p.Name == nome)
                ?? propriedades.FirstOrDefault(p => string.Equals(p.Name, nome, StringComparison.OrdinalIgnoreCase));
            if (propriedade == null || propriedade.GetIndexParameters().Length > 0)
                throw leitor.Erro(string.Format("a propriedade '{0}' não existe em {1}", nome, instancia.Type.Name));
            return Propagar(instancia, i => Expression.Property(i, propriedade));
        }

        #endregion

        #region Funcoes

        private Expression LerFuncao(string nome)
        {
            var argumentos = new List<Expression>();
            leitor.Esperar("(");
            if (!leitor.Aceitar(")"))
            {
                do
                    argumentos.Add(LerOu());
                while (leitor.Aceitar(","));
                leitor.Esperar(")");
            }

            switch (nome)
            {
                case "substringof":
                    Exigir(nome, argumentos, 2);
                    return Propagar(Texto(argumentos[1]), s => Chamar(s, "Contains", Texto(argumentos[0])));
                case "startswith":
                    Exigir(nome, argumentos, 2);
                    return Propagar(Texto(argumentos[0]), s => Chamar(s, "StartsWith", Texto(argumentos[1])));
                case "endswith":
                    Exigir(nome, argumentos, 2);
                    return Propagar(Texto(argumentos[0]), s => Chamar(s, "EndsWith", Texto(argumentos[1])));
                case "indexof":
                    Exigir(nome, argumentos, 2);
                    return Propagar(Texto(argumentos[0]), s => Chamar(s, "IndexOf", Texto(argumentos[1])));
                case "substring":
                    if (argumentos.Count == 3)
                        return Propagar(Texto(argumentos[0]), s => Chamar(s, "Substring", Inteiro(argumentos[1]), Inteiro(argumentos[2])));
                    Exigir(nome, argumentos, 2);
                    return Propagar(Texto(argumentos[0]), s => Chamar(s, "Substring", Inteiro(argumentos[1])));
                case "length":
                    Exigir(nome, argumentos, 1);
                    return Propagar(Texto(argumentos[0]), s => Expression.Property(s, "Length"));
                case "tolower":
                case "toupper":
                case "trim":
                    Exigir(nome, argumentos, 1);
                    string metodo = nome == "tolower" ? "ToLower" : nome == "toupper" ? "ToUpper" : "Trim";
                    return Propagar(Texto(argumentos[0]), s => Chamar(s, metodo));
                case "concat":
                    Exigir(nome, argumentos, 2);
                    return Expression.Call(typeof(string).GetMethod("Concat", new[] { typeof(string), typeof(string) }),
                        Texto(argumentos[0]), Texto(argumentos[1]));
                case "year":
                case "month":
                case "day":
                case "hour":
                case "minute":
                case "second":
                    Exigir(nome, argumentos, 1);
                    string parte = char.ToUpperInvariant(nome[0]) + nome.Substring(1);
                    Type tipoData = Base(argumentos[0].Type);
                    if (tipoData != typeof(DateTime) && tipoData != typeof(DateTimeOffset))
                        throw leitor.Erro(string.Format("{0} exige uma data", nome));
                    return Propagar(argumentos[0], d => Expression.Property(Valor(d), parte));
                case "round":
                case "floor":
                case "ceiling":
                    Exigir(nome, argumentos, 1);
                    string funcao = nome == "round" ? "Round" : nome == "floor" ? "Floor" : "Ceiling";
                    Expression numero = SemEnum(argumentos[0]);
                    if (Array.IndexOf(OrdemNumerica, Base(numero.Type)) < 0)
                        throw leitor.Erro(string.Format("{0} exige um número", nome));
                    if (Base(numero.Type) != typeof(decimal) && Base(numero.Type) != typeof(double))
                        numero = Converter(numero, typeof(double));
                    return Propagar(numero, n => Expression.Call(typeof(Math), funcao, null, Valor(n)));
                case "cast":
                    Exigir(nome, argumentos, 2);
                    Type destino = TipoEdm(argumentos[1]);
                    if (Base(argumentos[0].Type) == destino)
                        return argumentos[0];
                    if (destino == typeof(string))
                        throw leitor.Erro("cast para Edm.String não suportado");
                    return Converter(argumentos[0], destino);
                case "isof":
                    Exigir(nome, argumentos, 2);
                    return Expression.TypeIs(argumentos[0], TipoEdm(argumentos[1]));
            }
            throw leitor.Erro(string.Format("função '{0}' desconhecida", nome));
        }

        private void Exigir(string funcao, List<Expression> argumentos, int quantidade)
        {
            if (argumentos.Count != quantidade)
                throw leitor.Erro(string.Format("{0} exige {1} argumento(s)", funcao, quantidade));
        }

        private static Expression Chamar(Expression instancia, string metodo, params Expression[] argumentos)
        {
            return Expression.Call(instancia, typeof(string).GetMethod(metodo, argumentos.Select(a => a.Type).ToArray()), argumentos);
        }

        private Expression Texto(Expression expressao)
        {
            if (EhNulo(expressao))
                return Expression.Constant(null, typeof(string));
            if (expressao.Type != typeof(string))
                throw leitor.Erro("esperado um texto");
            return expressao;
        }

        private Expression Inteiro(Expression expressao)
        {
            expressao = SemEnum(expressao);
            if (expressao.Type == typeof(int))
                return expressao;
            if (Array.IndexOf(OrdemNumerica, expressao.Type) < 0)
                throw leitor.Erro("esperado um inteiro");
            var constante = expressao as ConstantExpression;
            return constante != null
                ? Expression.Constant(Convert.ToInt32(constante.Value, CultureInfo.InvariantCulture))
                : (Expression)Expression.Convert(expressao, typeof(int));
        }

        private Type TipoEdm(Expression nome)
        {
            var constante = nome as ConstantExpression;
            switch (constante == null ? null : constante.Value as string)
            {
                case "Edm.String": return typeof(string);
                case "Edm.Boolean": return typeof(bool);
                case "Edm.Byte": return typeof(byte);
                case "Edm.SByte": return typeof(sbyte);
                case "Edm.Int16": return typeof(short);
                case "Edm.Int32": return typeof(int);
                case "Edm.Int64": return typeof(long);
                case "Edm.Single": return typeof(float);
                case "Edm.Double": return typeof(double);
                case "Edm.Decimal": return typeof(decimal);
                case "Edm.DateTime": return typeof(DateTime);
                case "Edm.DateTimeOffset": return typeof(DateTimeOffset);
                case "Edm.Time": return typeof(TimeSpan);
                case "Edm.Guid": return typeof(Guid);
            }
            throw leitor.Erro("esperado o nome de um tipo Edm primitivo");
        }

        #endregion

        #region Tipos

        /// <summary>
        /// Brings both operands to one type: null takes the other side's type, enums become their
        /// underlying number (a text compared with an enum is read as a member name), the narrower
        /// number is widened, and a value type meets a nullable one as nullable.
        /// </summary>
        private Expression Binario(string operador, Expression esquerda, Expression direita)
        {
            Promover(ref esquerda, ref direita);
            try
            {
                if (esquerda.Type == typeof(string) && direita.Type == typeof(string) && operador != "eq" && operador != "ne")
                {
                    // Texts are ordered through string.Compare; a null text, as in SQL, matches nothing.
                    Expression textoEsquerda = esquerda, textoDireita = direita;
                    Expression comparacao = Binario(operador,
                        Expression.Call(typeof(string).GetMethod("Compare", new[] { typeof(string), typeof(string) }), textoEsquerda, textoDireita),
                        Expression.Constant(0));
                    return Propagar(textoEsquerda, e => Propagar(textoDireita, d => comparacao));
                }
                switch (operador)
                {
                    case "eq": return Expression.Equal(esquerda, direita);
                    case "ne": return Expression.NotEqual(esquerda, direita);
                    case "gt": return Expression.GreaterThan(esquerda, direita);
                    case "ge": return Expression.GreaterThanOrEqual(esquerda, direita);
                    case "lt": return Expression.LessThan(esquerda, direita);
                    case "le": return Expression.LessThanOrEqual(esquerda, direita);
                    case "add": return Expression.Add(esquerda, direita);
                    case "sub": return Expression.Subtract(esquerda, direita);
                    case "mul": return Expression.Multiply(esquerda, direita);
                    case "div": return Expression.Divide(esquerda, direita);
                    default: return Expression.Modulo(esquerda, direita);
                }
            }
            catch (InvalidOperationException e)
            {
                throw new FormatException(string.Format("O operador {0} não se aplica a {1} e {2}.", operador, esquerda.Type.Name, direita.Type.Name), e);
            }
        }

        private void Promover(ref Expression esquerda, ref Expression direita)
        {
            esquerda = NomeDeEnum(esquerda, direita);
            direita = NomeDeEnum(direita, esquerda);
            esquerda = SemEnum(esquerda);
            direita = SemEnum(direita);

            if (EhNulo(esquerda) || EhNulo(direita))
            {
                if (EhNulo(esquerda) && EhNulo(direita))
                    return;
                if (EhNulo(esquerda))
                {
                    direita = Anulavel(direita);
                    esquerda = Expression.Constant(null, direita.Type);
                }
                else
                {
                    esquerda = Anulavel(esquerda);
                    direita = Expression.Constant(null, esquerda.Type);
                }
                return;
            }

            Type tipoEsquerda = Base(esquerda.Type), tipoDireita = Base(direita.Type);
            if (tipoEsquerda != tipoDireita)
            {
                int ordemEsquerda = Array.IndexOf(OrdemNumerica, tipoEsquerda), ordemDireita = Array.IndexOf(OrdemNumerica, tipoDireita);
                if (ordemEsquerda >= 0 && ordemDireita >= 0)
                {
                    if (ordemEsquerda < ordemDireita)
                        esquerda = Converter(esquerda, tipoDireita);
                    else
                        direita = Converter(direita, tipoEsquerda);
                }
                else
                {
                    esquerda = DataDaConstante(esquerda, tipoDireita);
                    direita = DataDaConstante(direita, tipoEsquerda);
                }
            }

            if (EhAnulavel(esquerda.Type) && !EhAnulavel(direita.Type))
                direita = Anulavel(direita);
            else if (EhAnulavel(direita.Type) && !EhAnulavel(esquerda.Type))
                esquerda = Anulavel(esquerda);
        }

        /// <summary>
        /// A text constant compared with an enum stands for the member of that name.
        /// </summary>
        private Expression NomeDeEnum(Expression expressao, Expression outra)
        {
            // OData v3 has no enum types. Here a text constant compared with an enum property is
            // matched to a member name, ignoring case.
            var constante = expressao as ConstantExpression;
            Type tipoEnum = Base(outra.Type);
            if (constante == null || !(constante.Value is string) || !tipoEnum.IsEnum)
                return expressao;
            string membro = Enum.GetNames(tipoEnum).FirstOrDefault(n => string.Equals(n, (string)constante.Value, StringComparison.OrdinalIgnoreCase));
            if (membro == null)
                throw leitor.Erro(string.Format("'{0}' não é membro de {1}", constante.Value, tipoEnum.Name));
            return Expression.Constant(Enum.Parse(tipoEnum, membro));
        }

        private static Expression SemEnum(Expression expressao)
        {
            Type tipo = Base(expressao.Type);
            if (!tipo.IsEnum)
                return expressao;
            return Converter(expressao, Enum.GetUnderlyingType(tipo));
        }

        /// <summary>
        /// A datetime constant meets a DateTimeOffset property, or the other way round.
        /// </summary>
        private static Expression DataDaConstante(Expression expressao, Type tipo)
        {
            var constante = expressao as ConstantExpression;
            if (constante == null)
                return expressao;
            if (constante.Value is DateTimeOffset && tipo == typeof(DateTime))
                return Expression.Constant(((DateTimeOffset)constante.Value).DateTime);
            if (constante.Value is DateTime && tipo == typeof(DateTimeOffset))
                return Expression.Constant(new DateTimeOffset((DateTime)constante.Value));
            return expressao;
        }

        /// <summary>
        /// Converts to the given base type, keeping the nullability of the expression, or making it
        /// nullable; constants are converted at once.
        /// </summary>
        private static Expression Converter(Expression expressao, Type tipo, bool anulavel = false)
        {
            Type destino = (anulavel || EhAnulavel(expressao.Type)) && tipo.IsValueType ? typeof(Nullable<>).MakeGenericType(Base(tipo)) : tipo;
            var constante = expressao as ConstantExpression;
            if (constante != null && constante.Value != null && Base(destino) != typeof(object))
                return Expression.Constant(Convert.ChangeType(constante.Value, Base(destino), CultureInfo.InvariantCulture), destino);
            return expressao.Type == destino ? expressao : Expression.Convert(expressao, destino);
        }

        private static Expression Anulavel(Expression expressao)
        {
            return expressao.Type.IsValueType ? Converter(expressao, expressao.Type, true) : expressao;
        }

        /// <summary>
        /// Over in-memory queries, a member or function of a value that may be null becomes
        /// "valor == null ? null : corpo(valor)".
        /// </summary>
        private Expression Propagar(Expression instancia, Func<Expression, Expression> corpo)
        {
            Expression resultado = corpo(instancia);
            if (!propagarNulos || instancia is ParameterExpression || instancia is ConstantExpression
                || (instancia.Type.IsValueType && !EhAnulavel(instancia.Type)))
                return resultado;

            Type tipo = resultado.Type.IsValueType && !EhAnulavel(resultado.Type)
                ? typeof(Nullable<>).MakeGenericType(resultado.Type) : resultado.Type;
            return Expression.Condition(Expression.Equal(instancia, Expression.Constant(null, instancia.Type)),
                Expression.Constant(null, tipo), resultado.Type == tipo ? resultado : Expression.Convert(resultado, tipo));
        }

        private Expression ParaBooleano(Expression expressao)
        {
            if (expressao.Type == typeof(bool))
                return expressao;
            if (expressao.Type == typeof(bool?))
                return Expression.Equal(expressao, Expression.Constant(true, typeof(bool?)));
            throw leitor.Erro("esperada uma condição");
        }

        private static Expression Valor(Expression expressao)
        {
            return EhAnulavel(expressao.Type) ? Expression.Property(expressao, "Value") : expressao;
        }

        private static bool EhNulo(Expression expressao)
        {
            var constante = expressao as ConstantExpression;
            return constante != null && constante.Value == null && constante.Type == typeof(object);
        }

        private static bool EhAnulavel(Type tipo)
        {
            return Nullable.GetUnderlyingType(tipo) != null;
        }

        private static Type Base(Type tipo)
        {
            return Nullable.GetUnderlyingType(tipo) ?? tipo;
        }

        private static bool EhSimples(Type tipo)
        {
            tipo = Base(tipo);
            return tipo.IsPrimitive || tipo.IsEnum || tipo == typeof(string) || tipo == typeof(decimal) || tipo == typeof(DateTime)
                || tipo == typeof(DateTimeOffset) || tipo == typeof(TimeSpan) || tipo == typeof(Guid);
        }

        #endregion
    }
}
