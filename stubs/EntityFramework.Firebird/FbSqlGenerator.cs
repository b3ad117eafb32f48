// Stands in for the Entity Framework 6 provider for Firebird (EntityFramework.Firebird), which no
// registry serves: turns EF query command trees into Firebird 3 SQL. Every relational node is
// merged into the SELECT under construction while that keeps its meaning, and otherwise wrapped
// as a derived table. Identifiers are quoted as mapped; the schema of ToTable is ignored.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;

namespace EntityFramework.Firebird
{
    internal sealed class FbSqlGenerator
    {
        /// <summary>Firebird accepts at most 1500 values in one IN list.</summary>
        private const int MaximoIn = 1500;

        /// <summary>Length of the VARCHAR that string parameters and casts take when no length is known.</summary>
        private const int TextoPadrao = 8191;

        private static readonly Dictionary<string, string> Funcoes = new Dictionary<string, string>
        {
            { "Concat", "({0} || {1})" },
            { "Contains", "(POSITION({1} IN {0}) > 0)" },
            { "StartsWith", "({0} STARTING WITH {1})" },
            { "EndsWith", "(REVERSE({0}) STARTING WITH REVERSE({1}))" },
            { "IndexOf", "POSITION({0} IN {1})" },
            { "Left", "LEFT({0}, {1})" },
            { "Right", "RIGHT({0}, {1})" },
            { "Length", "CHAR_LENGTH({0})" },
            { "LTrim", "TRIM(LEADING FROM {0})" },
            { "RTrim", "TRIM(TRAILING FROM {0})" },
            { "Trim", "TRIM({0})" },
            { "Replace", "REPLACE({0}, {1}, {2})" },
            { "Reverse", "REVERSE({0})" },
            { "Substring", "SUBSTRING({0} FROM {1} FOR {2})" },
            { "ToLower", "LOWER({0})" },
            { "ToUpper", "UPPER({0})" },
            { "Year", "EXTRACT(YEAR FROM {0})" },
            { "Month", "EXTRACT(MONTH FROM {0})" },
            { "Day", "EXTRACT(DAY FROM {0})" },
            { "Hour", "EXTRACT(HOUR FROM {0})" },
            { "Minute", "EXTRACT(MINUTE FROM {0})" },
            { "Second", "FLOOR(EXTRACT(SECOND FROM {0}))" },
            { "Millisecond", "EXTRACT(MILLISECOND FROM {0})" },
            { "DayOfYear", "(EXTRACT(YEARDAY FROM {0}) + 1)" },
            { "CurrentDateTime", "CURRENT_TIMESTAMP" },
            { "TruncateTime", "CAST(CAST({0} AS DATE) AS TIMESTAMP)" },
            { "AddYears", "DATEADD(YEAR, {1}, {0})" },
            { "AddMonths", "DATEADD(MONTH, {1}, {0})" },
            { "AddDays", "DATEADD(DAY, {1}, {0})" },
            { "AddHours", "DATEADD(HOUR, {1}, {0})" },
            { "AddMinutes", "DATEADD(MINUTE, {1}, {0})" },
            { "AddSeconds", "DATEADD(SECOND, {1}, {0})" },
            { "AddMilliseconds", "DATEADD(MILLISECOND, {1}, {0})" },
            { "DiffYears", "DATEDIFF(YEAR, {0}, {1})" },
            { "DiffMonths", "DATEDIFF(MONTH, {0}, {1})" },
            { "DiffDays", "DATEDIFF(DAY, {0}, {1})" },
            { "DiffHours", "DATEDIFF(HOUR, {0}, {1})" },
            { "DiffMinutes", "DATEDIFF(MINUTE, {0}, {1})" },
            { "DiffSeconds", "DATEDIFF(SECOND, {0}, {1})" },
            { "DiffMilliseconds", "DATEDIFF(MILLISECOND, {0}, {1})" },
            { "Abs", "ABS({0})" },
            { "Ceiling", "CEILING({0})" },
            { "Floor", "FLOOR({0})" },
            { "Power", "POWER({0}, {1})" },
            { "BitwiseAnd", "BIN_AND({0}, {1})" },
            { "BitwiseOr", "BIN_OR({0}, {1})" },
            { "BitwiseXor", "BIN_XOR({0}, {1})" },
            { "BitwiseNot", "BIN_NOT({0})" },
            { "NewGuid", "GEN_UUID()" },
        };

        /// <summary>What a variable, or a member of it, stands for: a SQL value or named members.</summary>
        private sealed class Ligacao
        {
            public readonly string Valor;
            public readonly List<KeyValuePair<string, Ligacao>> Membros = new List<KeyValuePair<string, Ligacao>>();

            public Ligacao(string valor = null)
            {
                Valor = valor;
            }

            public Ligacao Adicionar(string nome, Ligacao membro)
            {
                Membros.Add(new KeyValuePair<string, Ligacao>(nome, membro));
                return this;
            }

            public Ligacao Membro(string nome)
            {
                foreach (var membro in Membros)
                    if (membro.Key == nome)
                        return membro.Value;
                throw new InvalidOperationException("Membro não encontrado na consulta: " + nome);
            }
        }

        /// <summary>A SELECT under construction.</summary>
        private sealed class Consulta
        {
            public string De;
            public bool Composta;
            public readonly List<string> Onde = new List<string>();
            public List<string> Agrupar;
            public readonly List<string> Ordenar = new List<string>();
            public string Pular;
            public string Limite;
            public bool Distinto;
            /// <summary>Input rows, as the expressions of this level see them.</summary>
            public Ligacao Linha;
            /// <summary>Select list (expression, alias), null until projected.</summary>
            public List<KeyValuePair<string, string>> Colunas;
            /// <summary>Shape of the output row; its values are the aliases of Colunas.</summary>
            public Ligacao Saida;

            public bool Simples
            {
                get { return Colunas == null && !Distinto && Agrupar == null && Ordenar.Count == 0 && Pular == null && Limite == null; }
            }
        }

        private readonly List<KeyValuePair<string, Ligacao>> _escopo = new List<KeyValuePair<string, Ligacao>>();
        private readonly Func<DbConstantExpression, string> _constanteComoParametro;
        private int _aliases;

        internal FbSqlGenerator(Func<DbConstantExpression, string> constanteComoParametro = null)
        {
            _constanteComoParametro = constanteComoParametro;
        }

        internal static string GerarConsulta(DbQueryCommandTree arvore)
        {
            var gerador = new FbSqlGenerator();
            var consulta = gerador.Relacao(arvore.Query);
            gerador.ProjetarTudo(consulta);
            return gerador.Sql(consulta);
        }

        /// <summary>Lets DML statements name the target table's columns without an alias.</summary>
        internal void Ligar(string variavel, EntitySetBase conjunto)
        {
            var linha = new Ligacao();
            foreach (var propriedade in conjunto.ElementType.Members)
                linha.Adicionar(propriedade.Name, new Ligacao(Q(propriedade.Name)));
            _escopo.Add(new KeyValuePair<string, Ligacao>(variavel, linha));
        }

        internal static string Q(string identificador)
        {
            return "\"" + identificador.Replace("\"", "\"\"") + "\"";
        }

        internal static string Tabela(EntitySetBase conjunto)
        {
            return Q(conjunto.Table ?? conjunto.Name);
        }

        #region Relações

        private Consulta Relacao(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    return Varredura((DbScanExpression)e);
                case DbExpressionKind.Filter:
                    return Filtro((DbFilterExpression)e);
                case DbExpressionKind.Project:
                    return Projecao((DbProjectExpression)e);
                case DbExpressionKind.Sort:
                    var ordem = (DbSortExpression)e;
                    return Ordenacao(ordem.Input, ordem.SortOrder, null);
                case DbExpressionKind.Skip:
                    var pulo = (DbSkipExpression)e;
                    return Ordenacao(pulo.Input, pulo.SortOrder, Escalar(pulo.Count, true));
                case DbExpressionKind.Limit:
                    return Limite((DbLimitExpression)e);
                case DbExpressionKind.Distinct:
                    return Distinto((DbDistinctExpression)e);
                case DbExpressionKind.GroupBy:
                    return Agrupamento((DbGroupByExpression)e);
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                case DbExpressionKind.FullOuterJoin:
                    var juncao = (DbJoinExpression)e;
                    return Juncao(e.ExpressionKind, new[] { juncao.Left, juncao.Right }, juncao.JoinCondition);
                case DbExpressionKind.CrossJoin:
                    return Juncao(e.ExpressionKind, ((DbCrossJoinExpression)e).Inputs, null);
                case DbExpressionKind.CrossApply:
                case DbExpressionKind.OuterApply:
                    return Aplicacao((DbApplyExpression)e);
                case DbExpressionKind.UnionAll:
                    var uniao = (DbUnionAllExpression)e;
                    Ligacao saida;
                    string sql = Ramo(uniao.Left, out saida) + " UNION ALL " + Ramo(uniao.Right, out _);
                    return Derivada(sql, saida);
                case DbExpressionKind.NewInstance:
                    return Colecao((DbNewInstanceExpression)e);
                default:
                    throw new NotSupportedException("Expressão relacional não suportada pelo provedor Firebird: " + e.ExpressionKind);
            }
        }

        private Consulta Varredura(DbScanExpression e)
        {
            string alias = NovoAlias();
            var linha = new Ligacao();
            foreach (var propriedade in e.Target.ElementType.Members)
                linha.Adicionar(propriedade.Name, new Ligacao(Q(alias) + "." + Q(propriedade.Name)));
            return new Consulta { De = Tabela(e.Target) + " " + Q(alias), Linha = linha };
        }

        private Consulta Filtro(DbFilterExpression e)
        {
            var c = Relacao(e.Input.Expression);
            if (!c.Simples)
                c = Envolver(c);
            Empilhar(e.Input.VariableName, c.Linha);
            c.Onde.Add(Escalar(e.Predicate));
            Desempilhar();
            return c;
        }

        private Consulta Projecao(DbProjectExpression e)
        {
            var c = Relacao(e.Input.Expression);
            if (c.Colunas != null || c.Distinto)
                c = Envolver(c);
            Empilhar(e.Input.VariableName, c.Linha);
            c.Colunas = new List<KeyValuePair<string, string>>();
            c.Saida = Projetar(e.Projection, "C", c.Colunas);
            Desempilhar();
            return c;
        }

        /// <summary>Sort and Skip: ORDER BY keys, plus OFFSET when pular is given.</summary>
        private Consulta Ordenacao(DbExpressionBinding entrada, IList<DbSortClause> chaves, string pular)
        {
            var c = Relacao(entrada.Expression);
            if (c.Colunas != null || c.Distinto || c.Ordenar.Count > 0 || c.Pular != null || c.Limite != null)
                c = Envolver(c);
            Empilhar(entrada.VariableName, c.Linha);
            foreach (var chave in chaves)
                c.Ordenar.Add(Escalar(chave.Expression) + (chave.Ascending ? "" : " DESC"));
            Desempilhar();
            c.Pular = pular;
            return c;
        }

        private Consulta Limite(DbLimitExpression e)
        {
            if (e.WithTies)
                throw new NotSupportedException("TOP WITH TIES não é suportado pelo provedor Firebird.");
            var c = Relacao(e.Argument);
            if (c.Limite != null)
                c = Envolver(c);
            c.Limite = Escalar(e.Limit, true);
            return c;
        }

        private Consulta Distinto(DbDistinctExpression e)
        {
            var c = Relacao(e.Argument);
            if (c.Distinto || c.Ordenar.Count > 0 || c.Pular != null || c.Limite != null)
                c = Envolver(c);
            ProjetarTudo(c);
            c.Distinto = true;
            return c;
        }

        private Consulta Agrupamento(DbGroupByExpression e)
        {
            var c = Relacao(e.Input.Expression);
            if (!c.Simples)
                c = Envolver(c);
            Empilhar(e.Input.VariableName, c.Linha);
            Empilhar(e.Input.GroupVariableName, c.Linha);

            var propriedades = ((RowType)((CollectionType)e.ResultType.EdmType).TypeUsage.EdmType).Properties;
            var nomes = new HashSet<string>();
            c.Colunas = new List<KeyValuePair<string, string>>();
            c.Saida = new Ligacao();
            if (e.Keys.Count > 0)
                c.Agrupar = new List<string>();
            int i = 0;
            foreach (var chave in e.Keys)
            {
                string sql = Escalar(chave);
                c.Agrupar.Add(sql);
                c.Saida.Adicionar(propriedades[i].Name, new Ligacao(Coluna(c.Colunas, sql, propriedades[i].Name, nomes)));
                i++;
            }
            foreach (var agregado in e.Aggregates)
            {
                c.Saida.Adicionar(propriedades[i].Name, new Ligacao(Coluna(c.Colunas, Agregado(agregado), propriedades[i].Name, nomes)));
                i++;
            }
            Desempilhar();
            Desempilhar();
            return c;
        }

        private string Agregado(DbAggregate agregado)
        {
            var funcao = agregado as DbFunctionAggregate;
            if (funcao == null)
                throw new NotSupportedException("Agregado de grupo não suportado pelo provedor Firebird.");

            string nome = funcao.Function.Name.ToUpperInvariant();
            var argumento = funcao.Arguments[0];
            string distinto = funcao.Distinct ? "DISTINCT " : "";
            string sql;
            if (nome == "COUNT" || nome == "BIGCOUNT")
                sql = "COUNT(" + (argumento is DbConstantExpression && !funcao.Distinct ? "*" : distinto + Escalar(argumento)) + ")";
            else if (nome == "SUM" || nome == "MIN" || nome == "MAX" || nome == "AVG")
                sql = nome + "(" + distinto + Escalar(argumento) + ")";
            else
                throw new NotSupportedException("Agregado não suportado pelo provedor Firebird: " + funcao.Function.Name);
            return Inteiro(sql, agregado.ResultType);
        }

        private Consulta Juncao(DbExpressionKind tipo, IList<DbExpressionBinding> entradas, DbExpression condicao)
        {
            var de = new StringBuilder();
            var linha = new Ligacao();
            for (int i = 0; i < entradas.Count; i++)
            {
                var entrada = Relacao(entradas[i].Expression);
                if (!entrada.Simples || entrada.Onde.Count > 0 || (i > 0 && entrada.Composta))
                    entrada = Envolver(entrada);
                linha.Adicionar(entradas[i].VariableName, entrada.Linha);
                Empilhar(entradas[i].VariableName, entrada.Linha);
                if (i > 0)
                    de.Append(tipo == DbExpressionKind.InnerJoin ? " INNER JOIN "
                        : tipo == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN "
                        : tipo == DbExpressionKind.FullOuterJoin ? " FULL OUTER JOIN " : " CROSS JOIN ");
                de.Append(entrada.De);
                if (i > 0 && condicao != null)
                    de.Append(" ON ").Append(Escalar(condicao));
            }
            foreach (var entrada in entradas)
                Desempilhar();
            return new Consulta { De = de.ToString(), Composta = true, Linha = linha };
        }

        /// <summary>
        /// Firebird 3 has no LATERAL: an APPLY whose right side yields at most one row becomes one
        /// correlated subquery per column (plus EXISTS for CROSS APPLY); other forms are refused.
        /// </summary>
        private Consulta Aplicacao(DbApplyExpression e)
        {
            if (!NoMaximoUmaLinha(e.Apply.Expression))
                throw new NotSupportedException("O Firebird 3 não tem APPLY/LATERAL; esta consulta LINQ não pode ser traduzida.");
            var c = Relacao(e.Input.Expression);
            if (!c.Simples)
                c = Envolver(c);
            Empilhar(e.Input.VariableName, c.Linha);
            var direita = Relacao(e.Apply.Expression);
            ProjetarTudo(direita);
            if (e.ExpressionKind == DbExpressionKind.CrossApply)
                c.Onde.Add("EXISTS (" + Sql(direita) + ")");
            Desempilhar();
            c.Linha = new Ligacao().Adicionar(e.Input.VariableName, c.Linha).Adicionar(e.Apply.VariableName, Subconsultas(direita));
            return c;
        }

        private static bool NoMaximoUmaLinha(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Limit:
                    var limite = ((DbLimitExpression)e).Limit as DbConstantExpression;
                    return limite != null && Convert.ToInt64(limite.Value) <= 1;
                case DbExpressionKind.GroupBy:
                    return ((DbGroupByExpression)e).Keys.Count == 0;
                case DbExpressionKind.Project:
                    return NoMaximoUmaLinha(((DbProjectExpression)e).Input.Expression);
                case DbExpressionKind.Filter:
                    return NoMaximoUmaLinha(((DbFilterExpression)e).Input.Expression);
                case DbExpressionKind.Sort:
                    return NoMaximoUmaLinha(((DbSortExpression)e).Input.Expression);
                default:
                    return false;
            }
        }

        /// <summary>Output of a query of at most one row, each column as a scalar subquery.</summary>
        private Ligacao Subconsultas(Consulta c)
        {
            var colunas = c.Colunas.ToDictionary(k => k.Value, k => k.Key);
            return Mapear(c.Saida, alias => "(" + Sql(c, colunas[alias] + " AS " + Q(alias)) + ")");
        }

        /// <summary>A UNION ALL branch; Firebird allows ORDER BY and FETCH only in a derived table there.</summary>
        private string Ramo(DbExpression e, out Ligacao saida)
        {
            var c = Relacao(e);
            if (c.Ordenar.Count > 0 || c.Pular != null || c.Limite != null)
                c = Envolver(c);
            ProjetarTudo(c);
            saida = c.Saida;
            return Sql(c);
        }

        private Consulta Colecao(DbNewInstanceExpression e)
        {
            var elemento = ((CollectionType)e.ResultType.EdmType).TypeUsage;
            var ramos = new List<string>();
            Ligacao saida = null;
            foreach (var argumento in e.Arguments.DefaultIfEmpty())
            {
                var c = new Consulta { Colunas = new List<KeyValuePair<string, string>>() };
                if (argumento == null)
                {
                    c.Saida = Nulos(elemento, "X", c.Colunas, new HashSet<string>());
                    c.Onde.Add("1 = 0");
                }
                else
                    c.Saida = Projetar(argumento, "X", c.Colunas);
                saida = saida ?? c.Saida;
                ramos.Add(Sql(c));
            }
            return Derivada(string.Join(" UNION ALL ", ramos), saida);
        }

        private Ligacao Nulos(TypeUsage tipo, string nome, List<KeyValuePair<string, string>> colunas, HashSet<string> nomes)
        {
            var linha = tipo.EdmType as RowType;
            if (linha == null)
                return new Ligacao(Coluna(colunas, "NULL", nome, nomes));
            var saida = new Ligacao();
            foreach (var propriedade in linha.Properties)
                saida.Adicionar(propriedade.Name, Nulos(propriedade.TypeUsage, propriedade.Name, colunas, nomes));
            return saida;
        }

        private Consulta Derivada(string sql, Ligacao saida)
        {
            string alias = NovoAlias();
            return new Consulta { De = "(" + sql + ") " + Q(alias), Linha = Mapear(saida, coluna => Q(alias) + "." + Q(coluna)) };
        }

        private Consulta Envolver(Consulta c)
        {
            ProjetarTudo(c);
            return Derivada(Sql(c), c.Saida);
        }

        private void ProjetarTudo(Consulta c)
        {
            if (c.Colunas != null)
                return;
            c.Colunas = new List<KeyValuePair<string, string>>();
            c.Saida = Achatar(c.Linha, "C", c.Colunas, new HashSet<string>());
        }

        private Ligacao Achatar(Ligacao ligacao, string nome, List<KeyValuePair<string, string>> colunas, HashSet<string> nomes)
        {
            if (ligacao.Valor != null)
                return new Ligacao(Coluna(colunas, ligacao.Valor, nome, nomes));
            var saida = new Ligacao();
            foreach (var membro in ligacao.Membros)
                saida.Adicionar(membro.Key, Achatar(membro.Value, membro.Key, colunas, nomes));
            return saida;
        }

        private static Ligacao Mapear(Ligacao ligacao, Func<string, string> valor)
        {
            if (ligacao.Valor != null)
                return new Ligacao(valor(ligacao.Valor));
            var saida = new Ligacao();
            foreach (var membro in ligacao.Membros)
                saida.Adicionar(membro.Key, Mapear(membro.Value, valor));
            return saida;
        }

        private Ligacao Projetar(DbExpression e, string nome, List<KeyValuePair<string, string>> colunas, HashSet<string> nomes = null)
        {
            nomes = nomes ?? new HashSet<string>();
            var novo = e as DbNewInstanceExpression;
            if (novo != null && novo.ResultType.EdmType is RowType)
            {
                var saida = new Ligacao();
                var propriedades = ((RowType)novo.ResultType.EdmType).Properties;
                for (int i = 0; i < propriedades.Count; i++)
                    saida.Adicionar(propriedades[i].Name, Projetar(novo.Arguments[i], propriedades[i].Name, colunas, nomes));
                return saida;
            }
            var ligacao = LigacaoDe(e);
            if (ligacao != null && ligacao.Valor == null)
                return Achatar(ligacao, nome, colunas, nomes);
            return new Ligacao(Coluna(colunas, Escalar(e), nome, nomes));
        }

        /// <summary>Adds a select item under a unique alias that fits Firebird's 31 characters.</summary>
        private static string Coluna(List<KeyValuePair<string, string>> colunas, string sql, string nome, HashSet<string> nomes)
        {
            string alias = nome.Length > 27 ? nome.Substring(0, 27) : nome;
            for (int n = 1; !nomes.Add(alias); n++)
                alias = (nome.Length > 27 ? nome.Substring(0, 27) : nome) + "_" + n;
            colunas.Add(new KeyValuePair<string, string>(sql, alias));
            return alias;
        }

        private string NovoAlias()
        {
            return "T" + (++_aliases);
        }

        private string Sql(Consulta c, string colunaUnica = null)
        {
            var sb = new StringBuilder("SELECT ");
            if (c.Distinto)
                sb.Append("DISTINCT ");
            sb.Append(colunaUnica ?? string.Join(", ", c.Colunas.Select(k => k.Key + " AS " + Q(k.Value))));
            sb.Append(" FROM ").Append(c.De ?? "RDB$DATABASE");
            if (c.Onde.Count > 0)
                sb.Append(" WHERE ").Append(string.Join(" AND ", c.Onde.Select(o => "(" + o + ")")));
            if (c.Agrupar != null)
                sb.Append(" GROUP BY ").Append(string.Join(", ", c.Agrupar));
            if (c.Ordenar.Count > 0)
                sb.Append(" ORDER BY ").Append(string.Join(", ", c.Ordenar));
            if (c.Pular != null)
                sb.Append(" OFFSET ").Append(c.Pular).Append(" ROWS");
            if (c.Limite != null)
                sb.Append(" FETCH NEXT ").Append(c.Limite).Append(" ROWS ONLY");
            return sb.ToString();
        }

        private void Empilhar(string variavel, Ligacao ligacao)
        {
            _escopo.Add(new KeyValuePair<string, Ligacao>(variavel, ligacao));
        }

        private void Desempilhar()
        {
            _escopo.RemoveAt(_escopo.Count - 1);
        }

        #endregion

        #region Escalares

        /// <summary>
        /// SQL of a scalar. Parameters are cast to their type so Firebird can always describe them;
        /// cru leaves them bare where only a parameter or literal is allowed (OFFSET, FETCH).
        /// </summary>
        internal string Escalar(DbExpression e, bool cru = false)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant:
                    return Constante((DbConstantExpression)e);
                case DbExpressionKind.Null:
                    // Untyped: a typed NULL clashes in UNION and CASE with DATE columns mapped as DateTime.
                    return "NULL";
                case DbExpressionKind.ParameterReference:
                    string parametro = "@" + ((DbParameterReferenceExpression)e).ParameterName;
                    return cru ? parametro : "CAST(" + parametro + " AS " + TipoSql(e.ResultType, true) + ")";
                case DbExpressionKind.Property:
                case DbExpressionKind.VariableReference:
                    var ligacao = LigacaoDe(e);
                    if (ligacao == null || ligacao.Valor == null)
                        throw new NotSupportedException("Referência não suportada pelo provedor Firebird: " + e.ExpressionKind);
                    return ligacao.Valor;
                case DbExpressionKind.Equals: return Binaria(e, " = ");
                case DbExpressionKind.NotEquals: return Binaria(e, " <> ");
                case DbExpressionKind.GreaterThan: return Binaria(e, " > ");
                case DbExpressionKind.GreaterThanOrEquals: return Binaria(e, " >= ");
                case DbExpressionKind.LessThan: return Binaria(e, " < ");
                case DbExpressionKind.LessThanOrEquals: return Binaria(e, " <= ");
                case DbExpressionKind.And: return Binaria(e, " AND ");
                case DbExpressionKind.Or: return Binaria(e, " OR ");
                case DbExpressionKind.Not:
                    return Negacao(((DbNotExpression)e).Argument);
                case DbExpressionKind.IsNull:
                    return "(" + Escalar(((DbIsNullExpression)e).Argument) + " IS NULL)";
                case DbExpressionKind.IsEmpty:
                    return "NOT " + Existe(((DbIsEmptyExpression)e).Argument);
                case DbExpressionKind.Like:
                    var like = (DbLikeExpression)e;
                    return "(" + Escalar(like.Argument) + " LIKE " + Escalar(like.Pattern)
                        + (like.Escape.ExpressionKind == DbExpressionKind.Null ? "" : " ESCAPE " + Escalar(like.Escape)) + ")";
                case DbExpressionKind.In:
                    return Em((DbInExpression)e);
                case DbExpressionKind.Case:
                    var caso = (DbCaseExpression)e;
                    var sb = new StringBuilder("CASE");
                    for (int i = 0; i < caso.When.Count; i++)
                        sb.Append(" WHEN ").Append(Escalar(caso.When[i])).Append(" THEN ").Append(Escalar(caso.Then[i]));
                    return sb.Append(" ELSE ").Append(Escalar(caso.Else)).Append(" END").ToString();
                case DbExpressionKind.Cast:
                    var argumento = ((DbCastExpression)e).Argument;
                    if (argumento.ExpressionKind == DbExpressionKind.Null)
                        return "NULL";
                    return "CAST(" + Escalar(argumento) + " AS " + TipoSql(e.ResultType, Tipo(argumento.ResultType) == PrimitiveTypeKind.String) + ")";
                case DbExpressionKind.Plus: return Aritmetica(e, " + ");
                case DbExpressionKind.Minus: return Aritmetica(e, " - ");
                case DbExpressionKind.Multiply: return Aritmetica(e, " * ");
                case DbExpressionKind.Divide: return Aritmetica(e, " / ");
                case DbExpressionKind.Modulo:
                    var modulo = (DbArithmeticExpression)e;
                    return "MOD(" + Escalar(modulo.Arguments[0]) + ", " + Escalar(modulo.Arguments[1]) + ")";
                case DbExpressionKind.UnaryMinus:
                    return Inteiro("(-" + Escalar(((DbArithmeticExpression)e).Arguments[0]) + ")", e.ResultType);
                case DbExpressionKind.Function:
                    return Funcao((DbFunctionExpression)e);
                case DbExpressionKind.Element:
                    var elemento = Relacao(((DbElementExpression)e).Argument);
                    ProjetarTudo(elemento);
                    return "(" + Sql(elemento) + ")";
                default:
                    throw new NotSupportedException("Expressão não suportada pelo provedor Firebird: " + e.ExpressionKind);
            }
        }

        private Ligacao LigacaoDe(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.VariableReference:
                    string nome = ((DbVariableReferenceExpression)e).VariableName;
                    for (int i = _escopo.Count - 1; i >= 0; i--)
                        if (_escopo[i].Key == nome)
                            return _escopo[i].Value;
                    throw new InvalidOperationException("Variável fora de escopo: " + nome);
                case DbExpressionKind.Property:
                    var propriedade = (DbPropertyExpression)e;
                    var instancia = LigacaoDe(propriedade.Instance);
                    return instancia == null ? null : instancia.Membro(propriedade.Property.Name);
                case DbExpressionKind.Element:
                    if (e.ResultType.EdmType is PrimitiveType)
                        return null;
                    var elemento = Relacao(((DbElementExpression)e).Argument);
                    ProjetarTudo(elemento);
                    return Subconsultas(elemento);
                case DbExpressionKind.NewInstance:
                    if (!(e.ResultType.EdmType is RowType))
                        return null;
                    var novo = (DbNewInstanceExpression)e;
                    var linha = new Ligacao();
                    var propriedades = ((RowType)e.ResultType.EdmType).Properties;
                    for (int i = 0; i < propriedades.Count; i++)
                        linha.Adicionar(propriedades[i].Name, LigacaoDe(novo.Arguments[i]) ?? new Ligacao(Escalar(novo.Arguments[i])));
                    return linha;
                default:
                    return null;
            }
        }

        private string Binaria(DbExpression e, string operador)
        {
            var binaria = (DbBinaryExpression)e;
            return "(" + Escalar(binaria.Left) + operador + Escalar(binaria.Right) + ")";
        }

        private string Negacao(DbExpression argumento)
        {
            if (argumento.ExpressionKind == DbExpressionKind.IsEmpty)
                return Existe(((DbIsEmptyExpression)argumento).Argument);
            if (argumento.ExpressionKind == DbExpressionKind.IsNull)
                return "(" + Escalar(((DbIsNullExpression)argumento).Argument) + " IS NOT NULL)";
            return "(NOT " + Escalar(argumento) + ")";
        }

        private string Existe(DbExpression e)
        {
            var c = Relacao(e);
            ProjetarTudo(c);
            return "(EXISTS (" + Sql(c) + "))";
        }

        private string Em(DbInExpression e)
        {
            string item = Escalar(e.Item);
            if (e.List.Count == 0)
                return "(1 = 0)";
            var partes = new List<string>();
            for (int i = 0; i < e.List.Count; i += MaximoIn)
                partes.Add(item + " IN (" + string.Join(", ", e.List.Skip(i).Take(MaximoIn).Select(v => Escalar(v))) + ")");
            return "(" + string.Join(" OR ", partes) + ")";
        }

        private string Aritmetica(DbExpression e, string operador)
        {
            var aritmetica = (DbArithmeticExpression)e;
            return Inteiro("(" + Escalar(aritmetica.Arguments[0]) + operador + Escalar(aritmetica.Arguments[1]) + ")", e.ResultType);
        }

        /// <summary>Firebird widens integer arithmetic, counts and EXTRACT; EF reads them at the EDM width.</summary>
        private static string Inteiro(string sql, TypeUsage tipo)
        {
            var primitivo = tipo.EdmType as PrimitiveType;
            if (primitivo == null)
                return sql;
            switch (primitivo.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return "CAST(" + sql + " AS SMALLINT)";
                case PrimitiveTypeKind.Int32: return "CAST(" + sql + " AS INTEGER)";
                case PrimitiveTypeKind.Int64: return "CAST(" + sql + " AS BIGINT)";
                default: return sql;
            }
        }

        private string Funcao(DbFunctionExpression e)
        {
            var argumentos = e.Arguments.Select(a => Escalar(a)).ToArray();
            string nome = e.Function.Name;
            if (e.Function.NamespaceName != "Edm")
                return e.Function.Name.ToUpperInvariant() + "(" + string.Join(", ", argumentos) + ")";

            string formato;
            if (nome == "Round" || nome == "Truncate")
                return (nome == "Round" ? "ROUND(" : "TRUNC(") + argumentos[0] + ", " + (argumentos.Length > 1 ? argumentos[1] : "0") + ")";
            if (!Funcoes.TryGetValue(nome, out formato))
                throw new NotSupportedException("Função não suportada pelo provedor Firebird: " + nome);
            return Inteiro(string.Format(formato, argumentos), e.ResultType);
        }

        private string Constante(DbConstantExpression e)
        {
            if (_constanteComoParametro != null)
                return _constanteComoParametro(e);

            object valor = e.Value;
            var invariante = CultureInfo.InvariantCulture;
            switch (Tipo(e.ResultType))
            {
                case PrimitiveTypeKind.String:
                    // Firebird types a literal as CHAR(n), which pads CASE and UNION results.
                    string texto = (string)valor;
                    return "CAST('" + texto.Replace("'", "''") + "' AS VARCHAR(" + Math.Max(1, texto.Length) + "))";
                case PrimitiveTypeKind.Boolean:
                    return (bool)valor ? "TRUE" : "FALSE";
                case PrimitiveTypeKind.DateTime:
                    return "CAST('" + ((DateTime)valor).ToString("yyyy-MM-dd HH:mm:ss.ffff", invariante) + "' AS TIMESTAMP)";
                case PrimitiveTypeKind.Time:
                    return "CAST('" + ((TimeSpan)valor).ToString(@"hh\:mm\:ss\.ffff", invariante) + "' AS TIME)";
                case PrimitiveTypeKind.Guid:
                    return "CHAR_TO_UUID('" + valor + "')";
                case PrimitiveTypeKind.Binary:
                    return "X'" + string.Concat(((byte[])valor).Select(b => b.ToString("X2"))) + "'";
                case PrimitiveTypeKind.Decimal:
                    string numero = ((decimal)valor).ToString(invariante);
                    return numero.Contains(".") ? numero : numero + ".0";
                case PrimitiveTypeKind.Double:
                    return "CAST(" + ((double)valor).ToString("R", invariante) + " AS DOUBLE PRECISION)";
                case PrimitiveTypeKind.Single:
                    return "CAST(" + ((float)valor).ToString("R", invariante) + " AS FLOAT)";
                case PrimitiveTypeKind.Int32:
                    return Convert.ToString(valor, invariante);
                default:
                    return Inteiro(Convert.ToString(valor, invariante), e.ResultType);
            }
        }

        private static PrimitiveTypeKind Tipo(TypeUsage tipo)
        {
            var primitivo = tipo.EdmType as PrimitiveType;
            if (primitivo == null)
                throw new NotSupportedException("Tipo não primitivo em expressão escalar: " + tipo.EdmType.Name);
            return primitivo.PrimitiveTypeKind;
        }

        /// <summary>Firebird type for CAST; texto gives strings of unknown length the wide VARCHAR.</summary>
        private static string TipoSql(TypeUsage tipo, bool texto)
        {
            switch (Tipo(tipo))
            {
                case PrimitiveTypeKind.Boolean: return "BOOLEAN";
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return "SMALLINT";
                case PrimitiveTypeKind.Int32: return "INTEGER";
                case PrimitiveTypeKind.Int64: return "BIGINT";
                case PrimitiveTypeKind.Single: return "FLOAT";
                case PrimitiveTypeKind.Double: return "DOUBLE PRECISION";
                case PrimitiveTypeKind.DateTime: return "TIMESTAMP";
                case PrimitiveTypeKind.Time: return "TIME";
                case PrimitiveTypeKind.Guid: return "CHAR(16) CHARACTER SET OCTETS";
                case PrimitiveTypeKind.Binary: return "BLOB SUB_TYPE BINARY";
                case PrimitiveTypeKind.Decimal:
                    return "DECIMAL(" + (FbProviderManifest.Faceta(tipo, "Precision") ?? 18) + ", " + (FbProviderManifest.Faceta(tipo, "Scale") ?? 4) + ")";
                case PrimitiveTypeKind.String:
                    int? tamanho = FbProviderManifest.Faceta(tipo, "MaxLength");
                    if (!texto && tamanho.HasValue && tamanho.Value <= TextoPadrao)
                        return (FbProviderManifest.Faceta(tipo, "FixedLength") == 1 ? "CHAR(" : "VARCHAR(") + tamanho.Value + ")";
                    return "VARCHAR(" + (texto ? TextoPadrao : 255) + ")";
                default:
                    throw new NotSupportedException("Tipo não suportado pelo provedor Firebird: " + tipo.EdmType.Name);
            }
        }

        #endregion
    }
}
