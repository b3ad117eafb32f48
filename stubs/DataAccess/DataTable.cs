// Stand-in for the CsvTools package's DataAccess.DataTable (not served here): a table read from a
// delimited text file, its first line naming the columns and each later line one row.
using System.Collections.Generic;

namespace DataAccess
{
    public class DataTable
    {
        private readonly List<string> _colunas;
        private readonly List<Row> _linhas;

        internal DataTable(List<string> colunas, List<Row> linhas)
        {
            _colunas = colunas;
            _linhas = linhas;
        }

        /// <summary>
        /// Starting point of the readers: DataTable.New.ReadCsv(arquivo).
        /// </summary>
        public static DataTableBuilder New
        {
            get { return new DataTableBuilder(); }
        }

        public IEnumerable<string> ColumnNames
        {
            get { return _colunas; }
        }

        public IEnumerable<Row> Rows
        {
            get { return _linhas; }
        }
    }
}
