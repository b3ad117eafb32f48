/*
 * Declares the RemObjects SDK service contracts shared with the bus service, plus an enum that can
 * cross that boundary. IBusClassesServico takes history, line-table and alarm updates and two
 * parameterless signals, and returns nothing. IservicoBus offers calls that send vehicle history
 * and load line tables, their keys, table metadata and accumulated updates. Each service has an
 * _Async twin that splits every operation into a Begin/End pair.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace ServicoRalriLio
{
	/// <summary>
	/// Remotable lets this enum be carried as a value in RemObjects SDK calls.
	/// </summary>
	[RemObjects.SDK.Remotable()]
	[global::System.Reflection.Obfuscation(Exclude = true)]
	public enum EHistoricoPeriodico {Historico, Periodico};

	// Interfaces
	public interface IBusClassesServico : RemObjects.SDK.IROService
	{
		/// <summary>
		/// All five operations are void and take either an array of updates or no arguments at all.
		/// </summary>
		void AtualizarHistorico(linhasHistoricoAtualizacao[] AtualizacoesHistorico);
		void AtualizarTabelasLinhas(linhaTabelaAtualizacao[] AtualizacoesTabelasLinhas);
		void InformarNovosAlarmesBus(avisoNovosAlarmesBus[] ListaProcessadaBus);
		void InformarLinhasTabelas_Del_Add();
		void RecarragarLinhasTabelas();
	}

	public interface IBusClassesServico_Async : RemObjects.SDK.IROService_Async, RemObjects.SDK.IROService
	{
		/// <summary>
		/// Begin starts the call with the same arguments plus a callback and user state, and
		/// returns an IAsyncResult. The matching End must be given that result to finish the call
		/// and raise any exception it produced.
		/// </summary>
		IAsyncResult BeginAtualizarHistorico(linhasHistoricoAtualizacao[] AtualizacoesHistorico, AsyncCallback __Callback, object __UserData);
		void EndAtualizarHistorico(IAsyncResult __AsyncResult);
		IAsyncResult BeginAtualizarTabelasLinhas(linhaTabelaAtualizacao[] AtualizacoesTabelasLinhas, AsyncCallback __Callback, object __UserData);
		void EndAtualizarTabelasLinhas(IAsyncResult __AsyncResult);
		IAsyncResult BeginInformarNovosAlarmesBus(avisoNovosAlarmesBus[] ListaProcessadaBus, AsyncCallback __Callback, object __UserData);
		void EndInformarNovosAlarmesBus(IAsyncResult __AsyncResult);
		IAsyncResult BeginInformarLinhasTabelas_Del_Add(AsyncCallback __Callback, object __UserData);
		void EndInformarLinhasTabelas_Del_Add(IAsyncResult __AsyncResult);
		IAsyncResult BeginRecarragarLinhasTabelas(AsyncCallback __Callback, object __UserData);
		void EndRecarragarLinhasTabelas(IAsyncResult __AsyncResult);
	}

	public interface IservicoBus : RemObjects.SDK.IROService
	{
		void recebeHistorico(VeiculoBus[] ListaVeiculosParam);
		/// <summary>
		/// Returns the linhaTabela records for one code; an array of this type is what
		/// ConversorLinhas.ConverterLinhas turns into FcvOP objects.
		/// </summary>
		linhaTabela[] carregarLinhasTabelas(int codigoLinhaTabela);
		LinhasTabelasAtualizacao[] carregarLinhasTabelasPk();
		bool verificaLinhaTabela_Del_Add();

		/// <summary>
		/// Metodo responsável por carregar todos os dados de todas as tabelas bus.
		/// </summary>
		metadadosTabelas[] carregarMetadadosTabelasCampos();
        void AtualizaFcv(int codigoFcv);
        acumulaAtualizacoes getAll_ListasAtualizacoes();
	}

	public interface IservicoBus_Async : RemObjects.SDK.IROService_Async, RemObjects.SDK.IROService
	{
		IAsyncResult BeginrecebeHistorico(VeiculoBus[] ListaVeiculosParam, AsyncCallback __Callback, object __UserData);
		void EndrecebeHistorico(IAsyncResult __AsyncResult);
		IAsyncResult BegincarregarLinhasTabelas(int codigoLinhaTabela, AsyncCallback __Callback, object __UserData);
		/// <summary>
		/// Gives back the same array the synchronous carregarLinhasTabelas would return.
		/// </summary>
		linhaTabela[] EndcarregarLinhasTabelas(IAsyncResult __AsyncResult);
		IAsyncResult BegincarregarLinhasTabelasPk(AsyncCallback __Callback, object __UserData);
		LinhasTabelasAtualizacao[] EndcarregarLinhasTabelasPk(IAsyncResult __AsyncResult);
		IAsyncResult BeginverificaLinhaTabela_Del_Add(AsyncCallback __Callback, object __UserData);
		bool EndverificaLinhaTabela_Del_Add(IAsyncResult __AsyncResult);
		IAsyncResult BegincarregarMetadadosTabelasCampos(AsyncCallback __Callback, object __UserData);
		metadadosTabelas[] EndcarregarMetadadosTabelasCampos(IAsyncResult __AsyncResult);
		IAsyncResult BeginAtualizaFcv(int codigoFcv, AsyncCallback __Callback, object __UserData);
		void EndAtualizaFcv(IAsyncResult __AsyncResult);
		IAsyncResult BegingetAll_ListasAtualizacoes(AsyncCallback __Callback, object __UserData);
		acumulaAtualizacoes EndgetAll_ListasAtualizacoes(IAsyncResult __AsyncResult);
	}
}
