using Enterprise.Tests.Site;
using System.Linq;

namespace Enterprise.Tests.Jobs
{
    /// <summary>
    /// Rows of this helper's range (800000 + n) put in by parameterised SQL: each is deleted first, so the tests run again.
    /// </summary>
    internal static class Dados
    {
        public const int Base = 800000;

        /// <summary>Puts one row in: tabela, then column and value pairs; the first pair is the key.</summary>
        public static void Linha(string tabela, params object[] colunasEValores)
        {
            var colunas = Enumerable.Range(0, colunasEValores.Length / 2).Select(i => "\"" + colunasEValores[2 * i] + "\"").ToList();
            var valores = Enumerable.Range(0, colunasEValores.Length / 2).Select(i => colunasEValores[2 * i + 1]).ToArray();
            SiteTeste.Sql("delete from \"" + tabela + "\" where " + colunas[0] + " = @p0", valores[0]);
            SiteTeste.Sql("insert into \"" + tabela + "\" (" + string.Join(", ", colunas) + ") values ("
                + string.Join(", ", valores.Select((v, i) => "@p" + i)) + ")", valores);
        }

        public static void Apagar(string tabela, string coluna, object valor) =>
            SiteTeste.Sql("delete from \"" + tabela + "\" where \"" + coluna + "\" = @p0", valor);
    }
}
