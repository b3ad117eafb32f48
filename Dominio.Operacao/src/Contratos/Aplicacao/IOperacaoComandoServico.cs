using System;
using System.Collections.Generic;
using Dominio.Comum.Enumeradores;
using Dominio.Comum.ObjetoValor;
using Dominio.Operacao.ObjetoValor;
using Contexto.Operacao.Entidades;
namespace Dominio.Operacao.Contratos.Aplicacao {
	/// <summary>
	/// Write operations on alarms, terminals, FCVs and user filters; most return true on success.
	/// </summary>
	public interface IOperacaoComandoServico : IDisposable {

		/// <summary>
		/// Applies the plan-break flags of each terminal in the list.
		/// </summary>
		bool AlterarTerminaisQuebraPlanejamento(List<LinhaTerminalDE> terminais);

		/// <summary>
		/// invalido chooses "F" over "T" for the flag that matches tipoAlarme.
		/// </summary>
		bool AlterarTerminaisAdiantadoAtrasado(int codigoTerminal, int codigoFCV, TiposAlarme tipoAlarme, bool invalido);

		bool TratarAlarme(int codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoFCV, int codigoUsuario);

		bool IncluirBI(int codigoFCV, bool incluir);

		/// <summary>
		/// Handles a convoy alarm together with the vehicles involved and the total convoy time.
		/// </summary>
		bool TratarAlarmeComboio(int codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoFCV, List<int> Veiculos, int codigoUsuario, double tempoTotalComboio);

		bool EditarAlarme(int codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoFCV, int codigoUsuario);

		/// <summary>
		/// Saves the terminals' structure before a correction so that
		/// ReverterEstruturaOriginalTerminais can restore it.
		/// </summary>
		bool SalvarEstruturaOriginalTerminais(List<LinhaTerminalDE> terminais, int codigoAlarme, int codigoFcv);

		bool ReverterEstruturaOriginalTerminais(List<LinhaTerminalDE> terminais, int codigoAlarme, int codigoFcv);

		bool EditarAlarmeComboio(int codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoFCV, List<int> Veiculos, int codigoUsuario, double tempoTotalComboio);

		/// <summary>
		/// Trata os alarmes de acordo com o status passado.
		/// </summary>
		/// <param name="listaGrupoAlarmesDE">Lista com os codigoAlarme, codigoFCV e codigoJustificativaAlarmeChave.</param>
		/// <param name="status">Status dos alarmes deve ser igual em toda a lista. 'P' - Pendente, 'A' - Abonado, 'I' - Invalido ou 'F' - Finalizado.</param>
		/// <returns>True caso a operação ocorra com sucesso.</returns>
		bool TratarGrupoAlarmes(List<GrupoAlarmesDE> listaGrupoAlarmesDE, string status, int? codigoJustificativa, string observacao, int codigoUsuario);

		/// <summary>
		/// Edita os alarmes de acordo com o status passado.
		/// </summary>
		/// <param name="listaGrupoAlarmesDE">Lista com os codigoAlarme, codigoFCV, codigoJustificativaAlarmeChave, tempoTotalComboio, codigosVeiculos.</param>
		/// <param name="status">Status dos alarmes deve ser igual em toda a lista. 'P' - Pendente, 'A' - Abonado, 'I' - Invalido ou 'F' - Finalizado.</param>
		/// <returns>True caso a operação ocorra com sucesso.</returns>
		bool EditarGrupoAlarmes(List<GrupoAlarmesDE> listaGrupoAlarmesDE, string status, int? codigoJustificativa, string observacao, int codigoUsuario);

		/// <summary>
		/// Trata os alarmes como adiantado ou atrasado.
		/// </summary>
		/// <param name="listaGrupoAlarmesDE">Lista com os codigoTerminal, codigoFCV, e codigoJustificativaAlarmeChave.</param>
		/// <param name="tipoAlarme">Tipo de alarme comum a toda a lista.</param>
		/// <returns>True caso a operação ocorra com sucesso.</returns>
		bool AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes(List<GrupoAlarmesDE> listaGrupoAlarmesDE, TiposAlarme tipoAlarme, bool invalido);

		/// <summary>
		/// Finalizes the FCV at the current local time.
		/// </summary>
		bool FinalizarFCV(int codigoFCV);

		bool AprovarFCV(int codigo, string aprovado);

		/// <summary>
		/// Returns a string result instead of a bool.
		/// </summary>
		string SalvarFormaReferencia(FormasAlteradas formas);

		string SalvarEdicaoFCV(LinhaTabela fcv);

		/// <summary>
		/// With a non-blank vehicle filter, only the vehicles, FCV status and date are kept from
		/// the other filters.
		/// </summary>
		bool ManterFiltroUsuario(int codigoUsuario, int codigoUsuarioFiltro, string terminais, string linhas, string linhasOrigens, string veiculos, List<ItemLista> tabelas, string tiposAlarmes, string statusFCV, string statusAlarme, DateTime data, string motoristas, string operacoes, string estadosFCVAtiva, string estadosFCVInativa, string estadosFCVFinalizada, string ordenar);
	}
}
