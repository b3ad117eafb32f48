/*
 * Holds two small enums: the role of a key or return field, and the application mnemonics.
 */
using System.ComponentModel;

namespace Dominio.Controle.Enumeradores
{
    public enum TipoCampoChaveRetorno
    {
        Retorno = 1,
        Chave = 2
    }
    /// <summary>
    /// Values are explicit, so SinoticoColeta keeps 5 although it is declared after BluTelagem.
    /// BluTelagem is the only member with no Description code.
    /// </summary>
    public enum MnemonicosAplicacoes
    {
        [Description("CHT")]
        AlertasMensagens = 0,
        [Description("ANT")]
        ANTT = 1,
        [Description("APT")]
        Apontamentos = 2,
        [Description("NAV")]
        Navegador = 3,
        [Description("SIB")]
        SinoticoBus = 4,
        BluTelagem = 6,
        [Description("SIC")]
        SinoticoColeta = 5
    }
}
