/*
 * Carries the current version, its date as text and whether a newer version exists.
 */
using System.Web;

namespace Area.Comum.Models
{
    public class VersaoSistema
    {
        public string DataVersao { get; set; }

        public bool PossuiNovaVersao { get; set; }

        public string VersaoAtual { get; set; }
    }
}
