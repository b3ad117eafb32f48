/*
 * Plain data holder pairing an integer Id with a text value.
 */
using System.Web;

namespace Area.Operacao.ViewModels.Comum
{
    public class AlarmeItem
    {
        public int Id { get; set; }
        public string Lista { get; set; }
    }
}
