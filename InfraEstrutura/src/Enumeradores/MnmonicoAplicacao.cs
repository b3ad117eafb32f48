using System.ComponentModel;

namespace InfraEstrutura.Enumeradores
{
    /// <summary>
    /// The Description text is the code that identifies each application. QuadroConvocacoes breaks
    /// the APL_ three-letter pattern, so do not derive codes from that pattern.
    /// </summary>
    public enum MnmonicoAplicacao
    {
        [Description("APL_SDT")]
        DemandaTarefa,
        [Description("APL_SDT")]
        ApLFiscal = DemandaTarefa,
        [Description("APL_ASO")]
        AssistenteOperacao,
        [Description("APL_VEI")]
        SinoticoVeiculos,
        [Description("APL_SET")]
        SinoticoSetores,
        [Description("APL_OPR")]
        SinoticoOperacao,
        [Description("APP_SINOTICO_MOTORISTA")]
        QuadroConvocacoes,
        // Sem Description: o código é o próprio nome.
        CADASTROS_TABVERMOTORISTA,
        GPS_JUSTIFICATIVA,
        // Nome com que o domínio de operação procura a configuração do seu aplicativo.
        [Description("APL_OPR")]
        Operacao = SinoticoOperacao,
        // Nome com que o sinótico de veículos genéricos procura a configuração do seu aplicativo.
        [Description("APL_VEI")]
        Sinotico = SinoticoVeiculos
    }
}
