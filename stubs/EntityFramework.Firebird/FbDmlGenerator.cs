// Stands in for the Entity Framework 6 provider for Firebird (EntityFramework.Firebird), which no
// registry serves: INSERT, UPDATE and DELETE from EF's modification command trees. Values go as
// FbParameters; store-generated columns (identity filled by a trigger) come back through RETURNING.
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Linq;
using System.Text;
using FirebirdSql.Data.FirebirdClient;

namespace EntityFramework.Firebird
{
    internal static class FbDmlGenerator
    {
        internal static string GerarInsercao(DbInsertCommandTree arvore, List<FbParameter> parametros)
        {
            var gerador = Gerador(arvore.Target, parametros);
            var sql = new StringBuilder("INSERT INTO ").Append(Tabela(arvore.Target));
            var atribuicoes = arvore.SetClauses.Cast<DbSetClause>().ToList();
            if (atribuicoes.Count == 0)
                sql.Append(" DEFAULT VALUES");
            else
                sql.Append(" (").Append(string.Join(", ", atribuicoes.Select(a => gerador.Escalar(a.Property))))
                    .Append(") VALUES (").Append(string.Join(", ", atribuicoes.Select(a => gerador.Escalar(a.Value)))).Append(")");
            return Retorno(sql, arvore.Returning, gerador);
        }

        internal static string GerarAtualizacao(DbUpdateCommandTree arvore, List<FbParameter> parametros)
        {
            var gerador = Gerador(arvore.Target, parametros);
            var sql = new StringBuilder("UPDATE ").Append(Tabela(arvore.Target)).Append(" SET ");
            var atribuicoes = arvore.SetClauses.Cast<DbSetClause>().ToList();
            if (atribuicoes.Count == 0)
            {
                // Nothing to write (only store-generated values to read back): a no-op assignment
                // still counts the row, which EF checks.
                string chave = FbSqlGenerator.Q(((DbScanExpression)arvore.Target.Expression).Target.ElementType.KeyMembers[0].Name);
                sql.Append(chave).Append(" = ").Append(chave);
            }
            else
                sql.Append(string.Join(", ", atribuicoes.Select(a => gerador.Escalar(a.Property) + " = " + gerador.Escalar(a.Value))));
            sql.Append(" WHERE ").Append(gerador.Escalar(arvore.Predicate));
            return Retorno(sql, arvore.Returning, gerador);
        }

        internal static string GerarExclusao(DbDeleteCommandTree arvore, List<FbParameter> parametros)
        {
            var gerador = Gerador(arvore.Target, parametros);
            return "DELETE FROM " + Tabela(arvore.Target) + " WHERE " + gerador.Escalar(arvore.Predicate);
        }

        private static FbSqlGenerator Gerador(DbExpressionBinding alvo, List<FbParameter> parametros)
        {
            var gerador = new FbSqlGenerator(constante =>
            {
                var parametro = FbProviderServices.CriarParametro("p" + parametros.Count, constante.ResultType, constante.Value);
                parametros.Add(parametro);
                return "@" + parametro.ParameterName;
            });
            gerador.Ligar(alvo.VariableName, ((DbScanExpression)alvo.Expression).Target);
            return gerador;
        }

        private static string Tabela(DbExpressionBinding alvo)
        {
            return FbSqlGenerator.Tabela(((DbScanExpression)alvo.Expression).Target);
        }

        private static string Retorno(StringBuilder sql, DbExpression retorno, FbSqlGenerator gerador)
        {
            var novo = retorno as DbNewInstanceExpression;
            if (novo != null)
                sql.Append(" RETURNING ").Append(string.Join(", ", novo.Arguments.Select(a => gerador.Escalar(a))));
            return sql.ToString();
        }
    }
}
