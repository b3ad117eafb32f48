/*
 * Turns domain enums into label and value pairs for the operation screens' select lists, with one
 * static method per list. Every method builds and returns a new list on each call and touches no
 * shared state, so callers may change the result and the methods can be called in any order. Alarm
 * filters and alarm types use their own enums. Operation lists split into status lists over
 * EnumOperacoesStatus and situation lists over EnumOperacoesStatusSituacao, grouped by active,
 * inactive and finalized operations.
 */
using Dominio.Comum.ObjetoValor;
using System.Collections.Generic;

namespace Area.Operacao.Helpers
{
    /// <summary>
    /// Builds the option lists for the operation screens' dropdowns. Text comes from localized
    /// resources and Value is the enum's integer as a string, so a posted value parses back to the
    /// same enum member.
    /// </summary>
    public static class GerarListaDeEnumeradores
    { 
        public static List<ItemSelecionavel> ListaFiltroStatusAlarmes()
        {
            // Resource properties are read on every call and nothing is cached here, so each new
            // list carries the labels the resource lookup returns at that moment.
            return new List<ItemSelecionavel>
            {    
                new ItemSelecionavel() { Text = App_GlobalResources.GeralOperacao.Todos, Value = ((int)Dominio.Operacao.Enumeradores.EnumTipoFiltroAlarmes.Todos).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.ComAlarmes, Value = ((int)Dominio.Operacao.Enumeradores.EnumTipoFiltroAlarmes.ComAlarmes).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.SemAlarmes, Value = ((int)Dominio.Operacao.Enumeradores.EnumTipoFiltroAlarmes.SemAlarmes).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.AlarmesPendentes, Value = ((int)Dominio.Operacao.Enumeradores.EnumTipoFiltroAlarmes.AlarmesPendentes).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.GeralOperacao.Validos, Value = ((int)Dominio.Operacao.Enumeradores.EnumTipoFiltroAlarmes.Validos).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.GeralOperacao.Invalidos, Value = ((int)Dominio.Operacao.Enumeradores.EnumTipoFiltroAlarmes.Invalidos).ToString() }
            };
        }

        /// <summary>
        /// Vehicle alarm filters use a separate enum, EnumTipoFiltroAlarmesVeiculos. Its integers
        /// do not have to match those of EnumTipoFiltroAlarmes even though some labels are shared.
        /// </summary>
        public static List<ItemSelecionavel> ListaFiltroStatusAlarmesVeiculos()
        {
            return new List<ItemSelecionavel>
            {   
                new ItemSelecionavel() { Text = App_GlobalResources.GeralOperacao.Todos, Value = ((int)Dominio.Operacao.Enumeradores.EnumTipoFiltroAlarmesVeiculos.Todos).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.AlarmesPendentes, Value = ((int)Dominio.Operacao.Enumeradores.EnumTipoFiltroAlarmesVeiculos.AlarmesPendentes).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.AlarmesTratados, Value = ((int)Dominio.Operacao.Enumeradores.EnumTipoFiltroAlarmesVeiculos.AlarmesTratados).ToString() }
            };
        }

        public static List<ItemSelecionavel> ListaTiposAlarmes()
        {
            // Option position has no meaning for the server, because the list order need not
            // follow the enum's integers. A consumer must match on Value rather than on index.
            return new List<ItemSelecionavel>
            {   
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.AtrasoOperacao, Value = ((int)Dominio.ObjetosDeValor.Enumeradores.EnumL.TipoAlarme.AtrasoDeOperacao).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.ChegadaAdiantada, Value = ((int)Dominio.ObjetosDeValor.Enumeradores.EnumL.TipoAlarme.ChegadaAdiantada).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.ChegadaAtrasada, Value = ((int)Dominio.ObjetosDeValor.Enumeradores.EnumL.TipoAlarme.ChegadaAtrasada).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.FormacaoComboio, Value = ((int)Dominio.ObjetosDeValor.Enumeradores.EnumL.TipoAlarme.FormacaoComboio).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.ExcessoVelocidadeComChuva, Value = ((int)Dominio.ObjetosDeValor.Enumeradores.EnumL.TipoAlarme.VelocidadeComRestricaoChuva).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.ExcesssoVelocidadeSemChuva, Value = ((int)Dominio.ObjetosDeValor.Enumeradores.EnumL.TipoAlarme.VelocidadeComRestricaoSemChuva).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.ParadaIndevida, Value = ((int)Dominio.ObjetosDeValor.Enumeradores.EnumL.TipoAlarme.Parado).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.QuebraItinerario, Value = ((int)Dominio.ObjetosDeValor.Enumeradores.EnumL.TipoAlarme.QuebraDeItinerario).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.QuebraPlanejamento, Value = ((int)Dominio.ObjetosDeValor.Enumeradores.EnumL.TipoAlarme.QuebraDePlanejamento).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.RestricaoHorario, Value = ((int)Dominio.ObjetosDeValor.Enumeradores.EnumL.TipoAlarme.RestricaoHorario).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.SaidaAdiantada, Value = ((int)Dominio.ObjetosDeValor.Enumeradores.EnumL.TipoAlarme.SaidaAdiantada).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.SaidaAtrasada, Value = ((int)Dominio.ObjetosDeValor.Enumeradores.EnumL.TipoAlarme.SaidaAtrasada).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.SupressaoViagem, Value = ((int)Dominio.ObjetosDeValor.Enumeradores.EnumL.TipoAlarme.SupressaoViagem).ToString() }
            };
        }

        /// <summary>
        /// Status filter for active operations. The Ativos label sends AtivaSemRestricao and the
        /// Inativos label sends AtivaComInconformidade, so a changed label does not change the
        /// value that is sent.
        /// </summary>
        public static List<ItemSelecionavel> ListaStatusFCVAtiva()
        {
            // Values here and in ListaStatusFCVFinalizada come from EnumOperacoesStatus, which is
            // a different enum from the situation lists. A status value therefore must not be
            // parsed as an EnumOperacoesStatusSituacao.
            return new List<ItemSelecionavel>
            {   
                new ItemSelecionavel() { Text = App_GlobalResources.GeralOperacao.Todos, Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatus.Todas).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.Ativos, Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatus.AtivaSemRestricao).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.Inativos, Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatus.AtivaComInconformidade).ToString() }
            };
        }

        public static List<ItemSelecionavel> ListaStatusFCVFinalizada()
        {
            // The one-element list is still a List so it can feed the same select-building code as
            // the longer status lists.
            return new List<ItemSelecionavel>
            {   
                new ItemSelecionavel() { Text = App_GlobalResources.GeralOperacao.Finalizados, Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatus.Finalizada).ToString() }
            };
        }
        /// <summary>
        /// Situations for a finalized operation: Anulada or Valida.
        /// </summary>
        public static List<ItemSelecionavel> ListaEstadosFCVFinalizada()
        {
            return new List<ItemSelecionavel>
            {   
                new ItemSelecionavel() { Text = App_GlobalResources.GeralOperacao.Anulado, Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatusSituacao.Anulada).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.GeralOperacao.Valido, Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatusSituacao.Valida).ToString() }
            };
        }

        /// <summary>
        /// Situations for an active operation. Some texts are assembled from several resource words
        /// joined by spaces, so changing any one of those resources changes the whole label. The
        /// enum members stay Habilitada variants whatever the labels say.
        /// </summary>
        public static List<ItemSelecionavel> ListaEstadosFCVAtiva()
        {
            // Six options, none of which means all. The single-resource interpolations give the
            // same string as the resource itself. The three-part texts join the words with single
            // spaces, so resources A, B and C give "A B C". The Habilitada label is the
            // AtivaSemRestricao resource from Operacoes, while every other label comes from
            // GeralOperacao.
            return new List<ItemSelecionavel>
            {
                new ItemSelecionavel() { Text = App_GlobalResources.GeralOperacao.AguardandoHistorico, Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatusSituacao.AguardandoHistorico).ToString() },
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.AtivaSemRestricao, Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatusSituacao.Habilitada).ToString() },
                new ItemSelecionavel() { Text = $"{App_GlobalResources.GeralOperacao.Inconformidade} {App_GlobalResources.GeralOperacao.Do} {App_GlobalResources.GeralOperacao.EnlaceVigente}", Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatusSituacao.HabilitadaPorLinha).ToString() },
                new ItemSelecionavel() { Text = $"{App_GlobalResources.GeralOperacao.InconformidadePrevisaoChegadaAdiantada}", Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatusSituacao.HabilitadaPorTempo).ToString() },
                new ItemSelecionavel() { Text = $"{App_GlobalResources.GeralOperacao.InconformidadePrevisaoChegadaAtrasada}", Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatusSituacao.HabilitadaPorTempoChegadaAtrasado).ToString() },
                new ItemSelecionavel() { Text = $"{App_GlobalResources.GeralOperacao.Inconformidade} {App_GlobalResources.GeralOperacao.No} {App_GlobalResources.GeralOperacao.EnlacePlanejado}", Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatusSituacao.HabilitadaPorHorario).ToString() },
            };
        }
        
        /// <summary>
        /// Situations for an inactive operation. The not-executed and not-started labels map to the
        /// DesabilitadaPorErroExecucao and DesabilitadaPorErroInicializacao members.
        /// </summary>
        public static List<ItemSelecionavel> ListaEstadosFCVInativa()
        {
            // Three options, none of which means all. The first label comes from Operacoes, and
            // the other two come from GeralOperacao through interpolations that add nothing around
            // the resource text. All three send members of EnumOperacoesStatusSituacao, the same
            // enum as the active-situation list, so a posted value from either list is parsed the
            // same way.
            return new List<ItemSelecionavel>
            {
                new ItemSelecionavel() { Text = App_GlobalResources.Operacoes.InativaSemRestricao, Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatusSituacao.Desabilitada).ToString() },
                new ItemSelecionavel() { Text = $"{App_GlobalResources.GeralOperacao.NaoExecutada}", Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatusSituacao.DesabilitadaPorErroExecucao).ToString() },
                new ItemSelecionavel() { Text = $"{App_GlobalResources.GeralOperacao.NaoIniciada}", Value = ((int)Dominio.Operacao.Enumeradores.EnumOperacoesStatusSituacao.DesabilitadaPorErroInicializacao).ToString() },
            };
        }

    }
}
