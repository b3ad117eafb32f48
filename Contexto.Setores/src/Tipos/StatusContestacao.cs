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
		ColetaNaoAvaliada = 5,

		[Description("Não contestado.")]
		NaoContestado = 6,

		[Description("Não lançado.")]
		NaoLançado = 7,

		/// <summary>
		/// Setor sem contestação na lista de setores.
		/// </summary>
		[Description("")]
		NaoEhSetor = 8,

		/// <summary>
		/// Contestação que deixou de ser acompanhada.
		/// </summary>
		[Description("Descontinuado.")]
		Descontinuado = 9,

		/// <summary>
		/// Outros nomes: contestada, em aberto ou com resposta pendente é a rota contestada
		/// aguardando resposta; respondida é a coleta respondida; aprovada ou finalizada é a rota
		/// cumprida.
		/// </summary>
		[Description("Rota contestada. Aguardando resposta.")]
		Contestado = RotaContestadaAguardandoResposta,

		[Description("Rota contestada. Aguardando resposta.")]
		EmAberto = RotaContestadaAguardandoResposta,

		[Description("Rota contestada. Aguardando resposta.")]
		RespostaPendente = RotaContestadaAguardandoResposta,

		[Description("Coleta respondida. Aguardando validação.")]
		Respondida = RespondidaAguardandoValidacao,

		[Description("Coleta respondida. Aguardando validação.")]
		Respondido = RespondidaAguardandoValidacao,

		[Description("Rota aprovada.")]
		Aprovado = RotaCumprida,

		[Description("Rota aprovada.")]
		Finalizada = RotaCumprida
	}
}
