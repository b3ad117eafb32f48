/*
 * Registers the Entity Framework mapping configurations for the vehicle domain's entities onto a
 * DbModelBuilder. ContextoVeiculos has a single method, Configurar, which receives a model builder
 * from its caller and adds one mapping object per entity type to the builder's Configurations
 * collection. It returns nothing and keeps no state of its own. The builder turns these
 * registrations into the model, so the set of maps added here decides which explicit table, key
 * and column settings the model uses. The class carries an attribute and implements a generic
 * interface closed over itself; neither is defined in this file.
 */
#region Referencias

using Contexto.Veiculos.Entidades;
using Contexto.Veiculos.Mapping;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Data.Entity;

#endregion

namespace Contexto.Veiculos.DB
{
    /// <summary>
    /// Configurar is the class's only member and the class has no fields, so instances carry no
    /// state and any instance configures a builder in exactly the same way. Keep the attribute and
    /// the interface declaration in place when editing the map list.
    /// </summary>
    [ActiveClassUnityContextoDB]
    public class ContextoVeiculos : IContextoDominioMap<ContextoVeiculos>
    {
        /// <summary>
        /// Works by side effect only: every line below calls Configurations.Add on the builder
        /// passed in and never reads anything back from it. A null modelBuilder therefore throws a
        /// NullReferenceException on the first call. The registrations only take effect if this
        /// runs before the builder's model is built. A new entity's mapping class has no effect
        /// until a line for it is added here.
        /// </summary>
        public void Configurar(DbModelBuilder modelBuilder)
        {
            #region Mapeamento das tabelas do objeto
            // Each call creates its own mapping instance, so no mapping object is shared between
            // builders or between calls to Configurar. Entity Framework allows only one
            // configuration per entity type on a builder. For example, listing AlarmeMap a second
            // time would make that second Add throw instead of overriding the first registration.
            modelBuilder.Configurations.Add(new AlarmeEventoMap());
            modelBuilder.Configurations.Add(new AlarmeEventoSomMap());
            modelBuilder.Configurations.Add(new AlarmeMap());
            modelBuilder.Configurations.Add(new AlarmesMotoristaMap());
            modelBuilder.Configurations.Add(new AplicativoDalnoliaMap());
            modelBuilder.Configurations.Add(new ChatGrupoMap());
            modelBuilder.Configurations.Add(new ChatGrupoMensagemMap());
            modelBuilder.Configurations.Add(new ChatGrupoSessaoMotoristaMap());
            modelBuilder.Configurations.Add(new ChatSessaoMotoristaMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppTabelaCampoMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppTabelaMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppVinculacaoCampoMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppVinculacaoMap());
            modelBuilder.Configurations.Add(new ConfiguracaoConvocacaoMap());
            modelBuilder.Configurations.Add(new ConvocacaoMotoristaMap());
            modelBuilder.Configurations.Add(new DispositivoEventoParamMap());
            modelBuilder.Configurations.Add(new DispositivosEventosMap());
            modelBuilder.Configurations.Add(new DispositivosMap());
            modelBuilder.Configurations.Add(new DispositivosStatusSensoresMap());
            modelBuilder.Configurations.Add(new EmpresaMap());
            modelBuilder.Configurations.Add(new EnlaceDesvioMap());
            modelBuilder.Configurations.Add(new EnlaceDesvioPontoMap());
            modelBuilder.Configurations.Add(new FiltroUsuarioMap());
            modelBuilder.Configurations.Add(new FiltroUsuarioVeiculoMap());
            modelBuilder.Configurations.Add(new FormaCoordenadaMap());
            modelBuilder.Configurations.Add(new FormaMap());
            modelBuilder.Configurations.Add(new GruposControleMap());
            modelBuilder.Configurations.Add(new GruposControleVeiculosMap());
            modelBuilder.Configurations.Add(new JustificativasMap());
            modelBuilder.Configurations.Add(new LinhaCobradorMap());
            modelBuilder.Configurations.Add(new LinhaEnlaceExclusaoMap());
            modelBuilder.Configurations.Add(new LinhaEnlaceItinerarioMap());
            modelBuilder.Configurations.Add(new LinhaEnlaceMap());
            modelBuilder.Configurations.Add(new LinhaEnlacePontoOnibusMap());
            modelBuilder.Configurations.Add(new LinhaEntidadeMap());
            modelBuilder.Configurations.Add(new LinhaFormaMap());
            modelBuilder.Configurations.Add(new LinhaItinerarioMap());
            modelBuilder.Configurations.Add(new LinhaJornadaTrocaVeiculoMap());
            modelBuilder.Configurations.Add(new LinhaMap());
            modelBuilder.Configurations.Add(new LinhaMotoristaMap());
            modelBuilder.Configurations.Add(new LinhaTabelaJornadaTrocaVeiculoMap());
            modelBuilder.Configurations.Add(new LinhaTabelaMap());
            modelBuilder.Configurations.Add(new LinhaTabelaVeiculoMap());
            modelBuilder.Configurations.Add(new LinhaTerminalFormaMap());
            modelBuilder.Configurations.Add(new LinhaTerminalMap());
            modelBuilder.Configurations.Add(new LinhaTerminalPontoOnibusMap());
            modelBuilder.Configurations.Add(new LinhaTerminalPontoOnibusRFIDMap());
            modelBuilder.Configurations.Add(new LogConvocacaoMap());
            modelBuilder.Configurations.Add(new OperacaoTecnologiaMap());
            modelBuilder.Configurations.Add(new OperacaoVeiculoAlarmeResumoMap());
            modelBuilder.Configurations.Add(new OperacoesMap());
            modelBuilder.Configurations.Add(new PastaAutenticadorMap());
            modelBuilder.Configurations.Add(new PeriodoMap());
            modelBuilder.Configurations.Add(new RastreamentoHistoricoMap());
            modelBuilder.Configurations.Add(new RastreamentoPeriodicoMap());
            modelBuilder.Configurations.Add(new ReferenciaMap());
            modelBuilder.Configurations.Add(new ReferenciaTipoMap());
            modelBuilder.Configurations.Add(new RotogramaMap());
            modelBuilder.Configurations.Add(new TabelaVerticalRepositorioFormaMap());
            modelBuilder.Configurations.Add(new TabelaVerticalRepositorioLinhaMap());
            modelBuilder.Configurations.Add(new TabelaVerticalRepositorioMap());
            modelBuilder.Configurations.Add(new TipoAcessoComponenteMap());
            modelBuilder.Configurations.Add(new TipoAlarmeMotoristaMap());
            modelBuilder.Configurations.Add(new TiposDispositivosMap());
            modelBuilder.Configurations.Add(new TipoUsuarioMap());
            modelBuilder.Configurations.Add(new TipoVeiculoMap());
            modelBuilder.Configurations.Add(new UsuarioAplicativosMap());
            modelBuilder.Configurations.Add(new UsuarioAutenticadorMap());
            modelBuilder.Configurations.Add(new UsuarioComponenteMap());
            modelBuilder.Configurations.Add(new UsuarioLinhasMap());
            modelBuilder.Configurations.Add(new UsuarioMap());
            modelBuilder.Configurations.Add(new UsuarioUrlMap());
            modelBuilder.Configurations.Add(new VeiculoAlarmeInfDinMap());
            modelBuilder.Configurations.Add(new VeiculoAlarmeMap());
            modelBuilder.Configurations.Add(new VeiculosAlarmesIntegracaoMap());
            modelBuilder.Configurations.Add(new VeiculoAlarmeParametroMap());
            modelBuilder.Configurations.Add(new VeiculoAlarmeRastreamentoGeralMap());
            modelBuilder.Configurations.Add(new VeiculoAlarmeResumoMap());
            modelBuilder.Configurations.Add(new VeiculoATelemetriaMotoristaMap());
            modelBuilder.Configurations.Add(new VeiculoDispositivoMap());
            modelBuilder.Configurations.Add(new VeiculoDispositivoPeriodicoMap());
            modelBuilder.Configurations.Add(new VeiculoMap());
            modelBuilder.Configurations.Add(new VeiculoOperacaoRealizadaMap());
            modelBuilder.Configurations.Add(new VeiculosOperacaoRealResumoMap());
            modelBuilder.Configurations.Add(new VeiculoRastreamentoGeralMap());
            modelBuilder.Configurations.Add(new VeiculosUsuarioMap());
            modelBuilder.Configurations.Add(new VeiculoUltimaPosicaoMap());
            modelBuilder.Configurations.Add(new VinculoConvocacaoAlarmeMap());
            modelBuilder.Configurations.Add(new VinculoUsuariosMap());
            // Up to this point the list runs alphabetically by class name; these last three
            // registrations come after that run. Before adding a map, search the whole list, not
            // just the alphabetical part, so that no entity gets registered twice.
            modelBuilder.Configurations.Add(new UsuariosGruposControleMap());
            modelBuilder.Configurations.Add(new PerfilMap());
            modelBuilder.Configurations.Add(new PermissaoMap());
            #endregion
        }
    }
}
