using System.ComponentModel;

namespace Contexto.RD.Tipos
{
    /// <summary>
    /// Enumerador com os status da contestação.
    /// </summary>
    public enum StatusContestacao
    {
        /// <summary>
        /// Contestação aguardando resposta.
        /// </summary>
        [Description("Rota contestada. Aguardando resposta.")]
        RotaContestadaAguardandoResposta = 1,

        /// <summary>
        /// Contestação respondida aguardando validação
        /// </summary>
        [Description("Coleta respondida. Aguardando validação.")]
        RespondidaAguardandoValidacao = 2,

        /// <summary>
        /// Rota cumprida.
        /// </summary>
        [Description("Rota aprovada.")]
        RotaCumprida = 3,

        /// <summary>
        /// Não avalialiado. Motivo: Contestação inválida.
        /// </summary>
        [Description("Avaliação não satisfatória.")]
        AvaliacaoNaoSatisfatoria = 4,

        /// <summary>
        /// Não avalialiado. Não atendido no tempo determinado pela contestação.
        /// </summary>
        [Description("Coleta não avaliada. Aguardando avaliação.")]
        ColetaNaoAvaliada = 5
    }
}
