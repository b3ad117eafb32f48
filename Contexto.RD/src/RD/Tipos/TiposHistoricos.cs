using System.ComponentModel;

namespace Contexto.RD.Tipos
{
    /// <summary>
    /// Tipos históricos possíveis para as RD's.
    /// Utilizado onde foi configurado o campo CD_TIPO de T_SETOR_REALIZADO_HISTORICO
    /// </summary>
    public enum TiposHistoricos
    {
        /// <summary>
        /// Criação da RD.
        /// Histórico: A RD foi criada.
        /// </summary>
        [Description("Criação da RD")]
        Criacao = 1,

        /// <summary>
        /// Edição da RD.
        /// Histórico: Edição da RD
        /// </summary>
        [Description("Edição da RD")]
        Edicao = 2,

        /// <summary>
        /// Exclusão da RD.
        /// Histórico: Exclusão da RD
        /// </summary>
        [Description("Exclusão da RD")]
        Exclusao = 3,

        /// <summary>
        /// Homologação da RD.
        /// Histórico: Homologação da RD
        /// </summary>
        [Description("Homologação da RD")]
        Homologacao = 4,

        /// <summary>
        /// Recupeprade do RD original
        /// </summary>
        [Description("Recuperação da RD original")]
        RecuperarRdOriginal = 5,

        /// <summary>
        /// Reprovação da RD
        /// Histórico: Reprovação da RD
        /// </summary>
        [Description("Reprovação da RD")]
        Reprovacao = 6,

        /// <summary>
        /// Finalização da RD.
        /// </summary>
        [Description("Finalização da RD")]
        Finalizacao = 7,

        /// <summary>
        /// Outros nomes usados para os mesmos tipos: inclusão é a criação, alteração é a edição,
        /// o direcionamento manual é a homologação e a alteração da validação é a reprovação.
        /// </summary>
        [Description("Criação da RD")]
        Inclusao = Criacao,

        [Description("Edição da RD")]
        Alteracao = Edicao,

        [Description("Recuperação da RD original")]
        Recuperar = RecuperarRdOriginal,

        [Description("Homologação da RD")]
        DirecionadoManualRD = Homologacao,

        [Description("Reprovação da RD")]
        AlteracaoValidacaoRD = Reprovacao
    }
}
