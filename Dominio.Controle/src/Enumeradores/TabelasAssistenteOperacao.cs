/*
 * Gives each assistant-operation table group its table code in a Description attribute.
 */
using System.ComponentModel;
namespace Dominio.Controle.Enumeradores
{
    public enum TabelasAssistenteOperacao
    {
        [Description("TBL_APL")]
        Aplicacao = 0,
        [Description("TBL_CAA")]
        ConfigAplicacao = 1,
        [Description("TBL_OCA")]
        OpcaoConfigAplicacao = 2
    }
}
