/*
 * Holds Firebird SQL templates for String.Format that fold the live rows of TAB_VERT_REPOSITORIO
 * into one row per group.
 */
namespace InfraEstrutura.Geral
{
    public static class SqlPadroes
    {
        /// <summary>
        /// {0} is the LIST separator and {1} the CODIGO_TABELA. Each value is VALOR_STRING, else
        /// VALOR_INTEIRO, else '-'.
        /// </summary>
        public static string SQL_SELECT_TABELA_VERTICAL = @"SELECT  CODIGO_GRUPO AS Codigo,  CODIGO_GRUPO AS CodigoGrupo,  CODIGO_TABELA AS CodigoTabela,  LIST(CODIGO_CAMPO,',') AS APAGADO,  LIST(COALESCE(VALOR_STRING, VALOR_INTEIRO, '-'), '{0}') AS ValorString,  1 AS ValorInteiro,  1 AS CodigoCampo,  '' as CampoCodigo  FROM  TAB_VERT_REPOSITORIO  WHERE CODIGO_TABELA = {1} AND APAGADO = 'F'  GROUP BY CODIGO_GRUPO, CODIGO_TABELA";
        /// <summary>
        /// Also keeps only groups with some row whose valor_string equals {2}.
        /// </summary>
        public static string SQL_SELECT_TABELA_VERTICAL_WHERE_VALOR_STRING = @"SELECT  CODIGO_GRUPO AS Codigo,  CODIGO_GRUPO AS CodigoGrupo,  CODIGO_TABELA AS CodigoTabela,  LIST(CODIGO_CAMPO,',') AS APAGADO,  LIST(COALESCE(VALOR_STRING, VALOR_INTEIRO, '-'), '{0}') AS ValorString,  1 AS ValorInteiro,  1 AS CodigoCampo,  '' as CampoCodigo  FROM  TAB_VERT_REPOSITORIO  WHERE CODIGO_TABELA = {1} AND APAGADO = 'F'  and codigo_grupo in (select codigo_grupo from tab_vert_repositorio tvr2 where tvr2.valor_string = '{2}' )  GROUP BY CODIGO_GRUPO, CODIGO_TABELA";
    }
}
