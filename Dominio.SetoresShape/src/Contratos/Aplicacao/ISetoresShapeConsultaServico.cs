/*
 * Defines the application-level query service. It loads sectors, grid rows, per-company settings,
 * vehicle types and vehicle history, and it also receives pushed updates through its Setar
 * methods.
 */
using System;
using System.Collections.Generic;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.ObjetoValor;
using Dominio.SetoresShape.ObjetoValor.Eventos;

namespace Dominio.SetoresShape.Contratos.Aplicacao
{
    public interface ISetoresShapeConsultaServico : IDisposable
    {
        IEnumerable<Setor> CarregarSetoresAreasECoordenadas();
        IEnumerable<VeiculoItemGrid> CarregarVeiculosPeriodicosGrid();
        UsuarioConfiguracao CarregarConfiguracaoUsuario(int codigoEmpresa);
        ConfiguracaoMarker CarregarConfiguracaoMarkerUsuario(int codigoUsuario, int codigoEmpresa);
        /// <summary>
        /// These three Setar methods take the same payload types that IDBClientListener callbacks
        /// deliver.
        /// </summary>
        void SetarAtualizacaoEventosPeriodicosVeiculosCache(IList<TPontoPeriodico> listaPeriodicos);
        void SetarAtualizacaoEventosStatusVeiculosCache(IList<TStatusVeiculo> listaStatus);
        void SetarAtualizacaoStatusComandosTempoReal(TStatusComandoTempoReal statusComandosTempoReal);
        TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipo);
        List<HistoricoVeiculo> CarregarHistoricoVeiculoPorData(int codigoVeiculo, DateTime dataInicio, DateTime dataFim);
        VeiculoItemGrid CarregarVeiculoPeriodicoGrid(int codigoVeiculo);
        IEnumerable<HistoricoVeiculo> CarregarHistoricoPorMetros(int metros, int codigoVeiculo);
        IEnumerable<TipoVeiculo> CarregarTiposVeiculosConfiguracaoUsuario(int codigoEmpresa);
        /// <summary>
        /// Filters the given grid rows by stopped time. acima picks the direction of the
        /// comparison, and tempo is read in the unit named by tipo.
        /// </summary>
        List<VeiculoItemGrid> FiltrarTempoParado(List<VeiculoItemGrid> listaGrid, bool acima, Enumeradores.TiposHoras tipo, string tempo);
    }
}
