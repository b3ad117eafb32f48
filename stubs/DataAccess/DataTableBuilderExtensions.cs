// Stand-in for the CsvTools package's DataAccess.DataTableBuilderExtensions (not served here):
// reads a delimited text file into a DataTable. The separator is ';' when the first line has one,
// else ','; a value may be quoted ("a;b"), with "" for a quote inside it. Blank lines are skipped.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DataAccess
{
    public static class DataTableBuilderExtensions
    {
        public static DataTable ReadCsv(this DataTableBuilder builder, string filename)
        {
            var linhas = File.ReadAllLines(filename, Encoding.UTF8).Where(l => l.Trim().Length > 0).ToList();
            if (linhas.Count == 0)
                throw new InvalidDataException("O arquivo " + filename + " não tem linha de cabeçalho.");

            var separador = linhas[0].Contains(';') ? ';' : ',';
            var colunas = Separar(linhas[0], separador);
            var rows = linhas.Skip(1).Select(l => new Row(Separar(l, separador))).ToList();

            return new DataTable(colunas, rows);
        }

        private static List<string> Separar(string linha, char separador)
        {
            var valores = new List<string>();
            var valor = new StringBuilder();
            var entreAspas = false;

            for (int i = 0; i < linha.Length; i++)
            {
                var c = linha[i];
                if (entreAspas)
                {
                    if (c == '"' && i + 1 < linha.Length && linha[i + 1] == '"')
                    {
                        valor.Append('"');
                        i++;
                    }
                    else if (c == '"')
                        entreAspas = false;
                    else
                        valor.Append(c);
                }
                else if (c == '"')
                    entreAspas = true;
                else if (c == separador)
                {
                    valores.Add(valor.ToString());
                    valor.Clear();
                }
                else
                    valor.Append(c);
            }
            valores.Add(valor.ToString());

            return valores;
        }
    }
}
