/*
 * Registers the Entity Framework 6 table mappings for this domain's entities on a model builder
 * that the caller supplies. The single method takes the DbModelBuilder, creates one new
 * mapping-class instance per entity (60 in all), adds each one and returns nothing. The builder
 * keeps these configurations and applies them later, when the model is built. The class holds no
 * state of its own, so a call changes only the builder it is given.
 */
using System.Data.Entity;
using Contexto.VeiculosGenerico.Entidades;
using Contexto.VeiculosGenerico.Mapping;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Contexto.VeiculosGenerico.DB
{
    [ActiveClassUnityContextoDB]
    public class ContextoVeiculosGenerico : IContextoDominioMap<ContextoVeiculosGenerico>
    {
        /// <summary>
        /// Each call adds new mapping instances to the builder it receives. Entity Framework 6
        /// accepts only one configuration per entity type, so calling this twice on the same
        /// builder would try to register every mapping a second time; it should run once for each
        /// model build.
        /// </summary>
        public void Configurar(DbModelBuilder modelBuilder)
        {
            // Each Configurations.Add call only stores the mapping object on the builder, and
            // nothing is sent to the database at this point.
            modelBuilder.Configurations.Add(new AgrupamentosControlesMap());
            modelBuilder.Configurations.Add(new AlarmesEventosMap());
            modelBuilder.Configurations.Add(new AlarmesMap());
            modelBuilder.Configurations.Add(new AlarmesMotoristaMap());
            modelBuilder.Configurations.Add(new DispositivosEventosMap());
            modelBuilder.Configurations.Add(new DispositivosEventosParansMap());
            modelBuilder.Configurations.Add(new DispositivosMap());
            modelBuilder.Configurations.Add(new DispositivosStatusSensoresMap());
            modelBuilder.Configurations.Add(new EmpresaMap());
            modelBuilder.Configurations.Add(new GruposControleMap());
            modelBuilder.Configurations.Add(new GruposControleVeiculosMap());
            modelBuilder.Configurations.Add(new JustificativasMap());
            modelBuilder.Configurations.Add(new LogarNotificacaoAlarmeMap());
            modelBuilder.Configurations.Add(new OperacaoVeiculoAlarmeResumoMap());
            modelBuilder.Configurations.Add(new OperacoesMap());
            modelBuilder.Configurations.Add(new OperacoesTecnologiasMap());
            modelBuilder.Configurations.Add(new OperacoesTiposReferenciasMap());
            modelBuilder.Configurations.Add(new RastreamentoPeriodicoMap());
            modelBuilder.Configurations.Add(new RastreamentosHistoricosMap());
            modelBuilder.Configurations.Add(new ReferenciasMap());
            modelBuilder.Configurations.Add(new ReferenciasTipoMap());
            modelBuilder.Configurations.Add(new TiposVeiculosMap());
            modelBuilder.Configurations.Add(new VeiculoAlarmeResumoMap());
            modelBuilder.Configurations.Add(new VeiculoDispositivoMap());
            modelBuilder.Configurations.Add(new VeiculoDispositivoPeriodicoMap());
            modelBuilder.Configurations.Add(new VeiculoOperacaoRealizadaMap());
            modelBuilder.Configurations.Add(new VeiculosAlarmesInfDinMap());
            modelBuilder.Configurations.Add(new VeiculosAlarmesMap());
            modelBuilder.Configurations.Add(new VeiculosAlarmesParametrosMap());
            modelBuilder.Configurations.Add(new VeiculosAlarmesRastreamentoGeralMap());
            modelBuilder.Configurations.Add(new VeiculosATelemetriaMotoristasMap());
            modelBuilder.Configurations.Add(new VeiculosMap());
            modelBuilder.Configurations.Add(new VeiculosRastreamentoGeralMap());
            modelBuilder.Configurations.Add(new VeiculosUsuarioMap());
            modelBuilder.Configurations.Add(new VeiculoUltimaPosicaoMap());
            // The registrations below follow the same pattern. A new entity mapping is added by
            // appending one more line like these. If a line is left out, the rules in that mapping
            // class are never applied to the model.
            modelBuilder.Configurations.Add(new SensorEmpresaMap());
            modelBuilder.Configurations.Add(new ReferenciasAreasMap());
            modelBuilder.Configurations.Add(new MacrosSetoresCoordenadasMap());
            modelBuilder.Configurations.Add(new SetoresMap());
            modelBuilder.Configurations.Add(new SetoresAreasMap());
            modelBuilder.Configurations.Add(new SetoresAreasCoordenadasMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppVinculacaoMap());
            modelBuilder.Configurations.Add(new OperacoesTiposClientesMap());
            modelBuilder.Configurations.Add(new ClientesMap());
            modelBuilder.Configurations.Add(new ClientesTiposMap());
            modelBuilder.Configurations.Add(new ClientesAreasMap());
            modelBuilder.Configurations.Add(new SetoresRealizadosMap());
            modelBuilder.Configurations.Add(new UsuariosGruposControleMap());
            modelBuilder.Configurations.Add(new OperacoesStatusSetoresMap());
            modelBuilder.Configurations.Add(new MacroArvoreMap());
            modelBuilder.Configurations.Add(new MacroMap());
            modelBuilder.Configurations.Add(new TabelaRepositorioCampoMap());
            modelBuilder.Configurations.Add(new TabelaRepositorioMap());
            modelBuilder.Configurations.Add(new UsuariosGruposSetoresMap());
            modelBuilder.Configurations.Add(new SetoresGruposSetoresMap());
            modelBuilder.Configurations.Add(new OperacaoSetorMap());
            modelBuilder.Configurations.Add(new PerfilMap());
            modelBuilder.Configurations.Add(new PermissaoMap());
            // This is the last registration. The method does not build the model itself, so
            // turning these configurations into a model is left to whoever owns the builder.
            modelBuilder.Configurations.Add(new MacroSetorMap());
        }
    }
}
