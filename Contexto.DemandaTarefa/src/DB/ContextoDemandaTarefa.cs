/*
 * Registers Entity Framework type configurations on a DbModelBuilder through IContextoDominioMap's
 * Configurar method. The method creates one new configuration object for each mapped class and
 * adds it to the builder. Those map classes decide the tables, keys and relationships. The class
 * keeps no state, so the only ordering requirement is that Configurar runs while the model is
 * being built, before it is finalized.
 */
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Mapping;
using Contexto.DemandaTarefa.Mapping.FiscolApp;
using Contexto.DemandaTarefa.Mapping.TabelasVerticais;
using Contexto.DemandaTarefa.Mapping.TebelasConfiguracao;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Data.Entity;

namespace Contexto.DemandaTarefa.DB
{
    [ActiveClassUnityContextoDB]
    public class ContextoDemandaTarefa : IContextoDominioMap<ContextoDemandaTarefa>
    {
        #region Métodos públicos

        /// <summary>
        /// An entity whose map is not added here gets no explicit mapping from this method. If the
        /// model reaches it through a DbSet or a navigation property, Entity Framework conventions
        /// apply instead. So a new mapped class needs its own Add call in this method.
        /// </summary>
        public void Configurar(DbModelBuilder modelBuilder)
        {
            #region Core
            // The regions only group the calls for reading and have no effect on the model. Each
            // Add receives a new map instance, so no configuration object is shared between
            // builders.
            modelBuilder.Configurations.Add(new EmpresaMap());
            modelBuilder.Configurations.Add(new DemandasMap());
            modelBuilder.Configurations.Add(new TarefasMap());
            modelBuilder.Configurations.Add(new DemandasApontamentosMap());
            modelBuilder.Configurations.Add(new TarefasApontamentosMap());
            modelBuilder.Configurations.Add(new DemandasApontamentosFotosMap());
            modelBuilder.Configurations.Add(new TarefasApontamentosFotosMap());
            modelBuilder.Configurations.Add(new TabelasVerticaisRepositoriosMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppTabelaCampoMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppTabelaMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppVinculacaoCampoMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppVinculacaoMap());
            modelBuilder.Configurations.Add(new VinculacaoAgrupamentoMap());
            modelBuilder.Configurations.Add(new VinculacaoRegistroMap());
            modelBuilder.Configurations.Add(new UsuarioMap());
            modelBuilder.Configurations.Add(new TiposUsuariosMap());
            modelBuilder.Configurations.Add(new LogotipoEmpresaMap());
            modelBuilder.Configurations.Add(new TabelasVerticaisRepositoriosFormasMap());
            modelBuilder.Configurations.Add(new FormasMap());
            modelBuilder.Configurations.Add(new FormasCoordenadasMap());
            modelBuilder.Configurations.Add(new VeiculoMap());
            modelBuilder.Configurations.Add(new TiposVeiculosMap());
            modelBuilder.Configurations.Add(new RastreamentoPeriodicoMap());
            modelBuilder.Configurations.Add(new RastreamentoHistoricoMap());
            modelBuilder.Configurations.Add(new VeiculoDispositivoPeriodicoMap());
            #endregion

            #region FiscolApp
            // These maps go to the same builder as the core ones, so their entities end up in the
            // same model and can be related to those entities.
            modelBuilder.Configurations.Add(new FiscolAppLastModifiedMap());
            modelBuilder.Configurations.Add(new FiscolAppSessoesMap());
            modelBuilder.Configurations.Add(new FiscolAppStatusMap());
            #endregion

            #region Log
            // This last group is still registered before the model is built, as every other map
            // is, so these entities form part of the one model produced from this builder.
            modelBuilder.Configurations.Add(new DemandasColaboradoresMap());
            modelBuilder.Configurations.Add(new TarefasColaboradoresMap());
            modelBuilder.Configurations.Add(new DemandasLogMap());
            modelBuilder.Configurations.Add(new DemandaTarefaLogMap());
            modelBuilder.Configurations.Add(new DemandaTarefaLogAlteracoesMap());
            
            #endregion
        }

        #endregion
    }
}
