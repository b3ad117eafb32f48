// Stand-in for the CsvTools package's DataAccess.Row (not served here): the values of one line of
// the file, in column order, as read (a line may hold more or fewer values than the header).
using System.Collections.Generic;

namespace DataAccess
{
    public class Row
    {
        internal Row(IList<string> valores)
        {
            Values = valores;
        }

        public IList<string> Values { get; private set; }
    }
}
