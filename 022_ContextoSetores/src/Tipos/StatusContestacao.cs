using System.ComponentModel;

namespace Contexto.Setores.Tipos
{
	public enum StatusContestacao
	{
		/// <summary>
		/// Description holds the status text users see; the numeric value is what gets stored.
		/// </summary>
		[Description("Rota contestada. Aguardando resposta.")]
		RotaContestadaAguardandoResposta = 1,

		[Description("Coleta respondida. Aguardando validação.")]
		RespondidaAguardandoValidacao = 2,

		/// <summary>
		/// Member name and description differ; the description is the text shown.
		/// </summary>
		[Description("Rota aprovada.")]
		RotaCumprida = 3,

		[Description("Avaliação não satisfatória.")]
		AvaliacaoNaoSatisfatoria = 4,

		[Description("Coleta não avaliada. Aguardando avaliação.")]
		ColetaNaoAvaliada = 5
	}
}
