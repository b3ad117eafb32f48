/*
 * Declares the write-side operations of the route editor: creating, removing, activating,
 * renaming, duplicating and cloning routes, plus saving stages, pacmans, timetables, agendas and
 * filters. Every operation returns RespostaComando, except the two filter methods, which return
 * bool. The interface is IDisposable, so holders should dispose it.
 */
using System;
using System.Collections.Generic;
using InfraEstrutura;
using Dominio.EditorRotas.ObjetoValor;

namespace Dominio.EditorRotas.Contratos.Aplicacao
{
    public interface IEditorRotasComandoServico : IDisposable
    {
        RespostaComando SalvarSetorRota(RotaSetor setorRota);
        RespostaComando CriarRotaCompleta(RotaSetor setorRota);
        RespostaComando ExcluirSetorRota(int codigoSetorRota, bool rotasTemp);
        RespostaComando AtivarSetorRota(int codigoRota, bool rotaTemp, DateTime? dataAgendamento, int codigoEmpresa, int codigoUsuario);
        RespostaComando SalvarConfiguracoes(Configuracoes config);
        RespostaComando RenomearRota(RotaSetor rota);
        RespostaComando DuplicarRota(RotaDuplicacao rota);
        RespostaComando SalvarEtapa1(IEnumerable<PontosTrecho> pontos, int codigoRota, string estado);
        RespostaComando SalvarInconformidades(IEnumerable<InconformidadesTrechos> InconformidadesTrechos, bool temp);
        RespostaComando ClonarRota(int codigoRota);
        RespostaComando AvancarEtapa(int codigo);
        RespostaComando SalvarPacmans(int codigoRota, bool rotaTemp, List<PacmansMapa> pacmans);
        /// <summary>
        /// The filter methods report only success or failure as a bool, with no message.
        /// </summary>
        bool AplicarFiltro(ObjetoFiltro filtro, int codigoUsuario);
        bool LimparFiltro(int codigoUsuario);
		/// <summary>
		/// Unlike SalvarPacmans, this method takes the temp-route flag as its last argument, after
		/// the list.
		/// </summary>
		RespostaComando SalvarSetorRotaHorario(int codigoRota, List<RotaHorarios> rotaHorarios, bool rotaTemp);
        RespostaComando SalvarAgendaRota(AgendaRota agenda);
        RespostaComando AlterarRotaMobile(int codigoRota, bool ativo, int codigoEmpresa);
    }
}
