// Stand-in for the CsvTools package's DataAccess.DataTableBuilder (not served here): what
// DataTable.New hands to the reading extension methods.
namespace DataAccess
{
    public class DataTableBuilder
    {
        internal DataTableBuilder()
        {
        }
    }
}
