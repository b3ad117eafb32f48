/*
 * Pairs each assistant-operation field with a column-style code in its Description attribute. The
 * code prefixes match the table groups in TabelasAssistenteOperacao.
 */
using System.ComponentModel;
namespace Dominio.Controle.Enumeradores
{
    /// <summary>
    /// Members are numbered 0 to 11 in declaration order. ConfigAppMnemonicoTabVert is the one
    /// ConfigApp member whose code does not end in CAA.
    /// </summary>
    public enum CamposAssistenteOperacao
    {
        [Description("COD_APL")]
        AplicacaoCodigo = 0,
        [Description("DES_APL")]
        AplicacaoDescricao = 1,
        [Description("IDM_APL")]
        AplicacaoIdentificadorMobile = 2,
        [Description("COD_CAA")]
        ConfigAppCodigo = 3,
        [Description("DES_CAA")]
        ConfigAppDescricao = 4,
        [Description("TP_CAA")]
        ConfigAppTipo = 5,
        [Description("OBR_CAA")]
        ConfigAppObrigatorio = 6,
        [Description("IDM_CAA")]
        ConfigAppIdentificadorMobile = 7,
        [Description("MNE_TBV")]
        ConfigAppMnemonicoTabVert = 8,
        [Description("COD_OCA")]
        OpcaoConfigCodigo = 9,
        [Description("DES_OCA")]
        OpcaoConfigDescricao = 10,
        [Description("IDM_OCA")]
        OpcaoConfigIdentificadorMobile = 11
    }
}
