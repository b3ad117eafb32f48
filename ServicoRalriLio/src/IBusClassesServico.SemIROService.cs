namespace ServicoRalriLio
{
	using RemObjects.SDK;


	/// <summary>
	/// Interface IBusClassesServico
	/// </summary>
	public interface IBusClassesServico
	{
		
		/// <summary>
		/// Every operation returns void. The proxy reads nothing back after dispatching.
		/// </summary>
		void AtualizarHistorico(linhasHistoricoAtualizacao[] AtualizacoesHistorico);
		void AtualizarTabelasLinhas(linhaTabelaAtualizacao[] AtualizacoesTabelasLinhas);
		void InformarNovosAlarmesBus(avisoNovosAlarmesBus[] ListaProcessadaBus);
		void InformarLinhasTabelas_Del_Add();
		void RecarragarLinhasTabelas();
	}
}


