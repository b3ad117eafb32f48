/*
 * Registers the Entity Framework 6 mapping configurations of the sector context on a
 * DbModelBuilder supplied by the caller. ContextoSetores implements IContextoDominioMap with
 * itself as the type argument and has one method, Configurar. Configurar creates one instance of
 * each Mapping class and adds it to modelBuilder.Configurations. The class holds no state, so each
 * call builds new configuration objects and changes nothing but the builder. Entity Framework
 * reads these registrations when it builds the model from that builder, so Configurar has to run
 * before that build to have any effect.
 */
using Contexto.Setores.Entidades;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.DB
{
    /// <summary>
    /// ContextoSetores declares no fields and no constructor, so every instance behaves the same
    /// and Configurar depends only on the builder passed in.
    /// </summary>
    [ActiveClassUnityContextoDB]
    public class ContextoSetores : IContextoDominioMap<ContextoSetores>
    {
        /// <summary>
        /// Works only by side effect on modelBuilder and returns nothing. A null modelBuilder fails
        /// with a NullReferenceException at the first Configurations access, before anything is
        /// registered. It should run once per builder: a second call adds a second configuration
        /// for every type, and Entity Framework 6 throws an InvalidOperationException when a
        /// configuration for a type has already been added.
        /// </summary>
        public void Configurar(DbModelBuilder modelBuilder)
        {
            // Each Map instance is created inline and passed straight to the builder, and this
            // class keeps no reference to it. Every mapped entity needs exactly one line in this
            // method. Leaving a line out removes that Map's settings from the model, and the
            // entity then falls back to Entity Framework conventions if it is still discovered.
            // Adding the same Map twice in this list throws the same duplicate-configuration
            // exception as calling the method twice.
            modelBuilder.Configurations.Add(new Mapping.AlarmesMap());
            modelBuilder.Configurations.Add(new Mapping.AlarmesEventosMap());
            modelBuilder.Configurations.Add(new Mapping.ContestacaoMap());
            modelBuilder.Configurations.Add(new Mapping.ContestacaoHistoricoMap());
            modelBuilder.Configurations.Add(new Mapping.ContestacaoHistoricoTrechoMap());
            modelBuilder.Configurations.Add(new Mapping.ContestacaoTrechoMap());
            modelBuilder.Configurations.Add(new Mapping.DispositivosMap());
            modelBuilder.Configurations.Add(new Mapping.DispositivosEventosMap());
            modelBuilder.Configurations.Add(new Mapping.EmpresaMap());
            modelBuilder.Configurations.Add(new Mapping.EmpresaConfiguracaoMap());
            modelBuilder.Configurations.Add(new Mapping.FlagStatusMap());
            modelBuilder.Configurations.Add(new Mapping.FlagTecnologiaMap());
            modelBuilder.Configurations.Add(new Mapping.FlagTipoMap());
            modelBuilder.Configurations.Add(new Mapping.JustificativasMap());
            modelBuilder.Configurations.Add(new Mapping.MacroMap());
            modelBuilder.Configurations.Add(new Mapping.MacroArvoreMap());
            modelBuilder.Configurations.Add(new Mapping.MacroSetorMap());
            modelBuilder.Configurations.Add(new Mapping.OcorrenciaMap());
            modelBuilder.Configurations.Add(new Mapping.OcorrenciaPacmanMap());
            modelBuilder.Configurations.Add(new Mapping.OperacaoMacrosetoresMap());
            modelBuilder.Configurations.Add(new Mapping.OperacaoSetorMap());
            modelBuilder.Configurations.Add(new Mapping.OperacoesTecnologiasMap());
            modelBuilder.Configurations.Add(new Mapping.OperacoesMap());
            modelBuilder.Configurations.Add(new Mapping.OperacoesStatusSetoresMap());
            modelBuilder.Configurations.Add(new Mapping.PeriodosMap());
            modelBuilder.Configurations.Add(new Mapping.PeriodoVisitaMap());
            modelBuilder.Configurations.Add(new Mapping.PeriodoVisitaAgendaMap());
            modelBuilder.Configurations.Add(new Mapping.RastreamentosHistoricosMap());
            modelBuilder.Configurations.Add(new Mapping.RastreamentoPeriodicoMap());
            modelBuilder.Configurations.Add(new Mapping.ReferenciasMap());
            modelBuilder.Configurations.Add(new Mapping.ReferenciasTipoMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresAreasMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresAreasCoordenadasMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresAtivosMap());
            modelBuilder.Configurations.Add(new Mapping.SetorCumprimentoMap());
            modelBuilder.Configurations.Add(new Mapping.SetorCumprimentoPacmanMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresColetaMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresTipoMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresGruposSetoresMap());
            modelBuilder.Configurations.Add(new Mapping.SetorInconformidadeMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresRealizadosMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresDescumpridosAlarmesMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresRotaMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresRotaAgendaMap());
            modelBuilder.Configurations.Add(new Mapping.SetorRotaPacmanMap());
            modelBuilder.Configurations.Add(new Mapping.SetorRotaTrechoMap());
            modelBuilder.Configurations.Add(new Mapping.SetorRotaTrechoPontoMap());
            modelBuilder.Configurations.Add(new Mapping.TabelaRepositorioMap());
            modelBuilder.Configurations.Add(new Mapping.TabelaRepositorioCampoMap());
            modelBuilder.Configurations.Add(new Mapping.TiposDispositivosMap());
            modelBuilder.Configurations.Add(new Mapping.TiposVeiculosMap());
            modelBuilder.Configurations.Add(new Mapping.UsuariosMap());
            modelBuilder.Configurations.Add(new Mapping.UsuariosGruposSetoresMap());
            modelBuilder.Configurations.Add(new Mapping.VeiculosMap());
            modelBuilder.Configurations.Add(new Mapping.VeiculoUltimaTrenaMap());
            modelBuilder.Configurations.Add(new Mapping.VeiculosAlarmesMap());
            modelBuilder.Configurations.Add(new Mapping.VeiculosAlarmesInfDinMap());
            modelBuilder.Configurations.Add(new Mapping.VeiculoDispositivoMap());
            modelBuilder.Configurations.Add(new Mapping.VeiculoDispositivoPeriodicoMap());
            // It sits apart from SetorInconformidadeMap only by placement in the list, because
            // each Add registers its configuration on its own.
            modelBuilder.Configurations.Add(new Mapping.SetorInconformidadePacmanMap());
            modelBuilder.Configurations.Add(new Mapping.VeiculosATelemetriaMotoristasMap());
            modelBuilder.Configurations.Add(new Mapping.MotoristasMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresManuaisConfiguracoesMap());
            modelBuilder.Configurations.Add(new Mapping.VeiculosAlarmesParametrosMap());
            modelBuilder.Configurations.Add(new Mapping.VeiculoHodometroMap());
            modelBuilder.Configurations.Add(new Mapping.VeiculoGrupoControleMap());
            modelBuilder.Configurations.Add(new Mapping.UsuarioGrupoControleMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresManuaisApontamentosMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresManuaisHistoricosMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresManuaisColetaMap());
            modelBuilder.Configurations.Add(new Mapping.SetoresManuaisMap());

            // Blank lines only group the calls. Add stores each configuration, and Entity
            // Framework applies them all together when it builds the model, not at each call.
            modelBuilder.Configurations.Add(new Mapping.ConfiguracaoAppMap());
            modelBuilder.Configurations.Add(new Mapping.ConfiguracaoAppVinculacaoMap());
            modelBuilder.Configurations.Add(new Mapping.TabelasVerticaisRepositoriosMap());
            modelBuilder.Configurations.Add(new Mapping.ConfiguracaoAppTabelaMap());
            modelBuilder.Configurations.Add(new Mapping.ConfiguracaoAppTabelaCampoMap());

            modelBuilder.Configurations.Add(new Mapping.ContestacaoJustificativaMap());
            modelBuilder.Configurations.Add(new Mapping.ContestacaoHistoricoAnexoMap());

            modelBuilder.Configurations.Add(new Mapping.VinculacoesTabelasMap());

            modelBuilder.Configurations.Add(new Mapping.OperacoesTiposReferenciasMap());
            modelBuilder.Configurations.Add(new Mapping.ReferenciasAreasMap());

            modelBuilder.Configurations.Add(new Mapping.ClientesMap());
            modelBuilder.Configurations.Add(new Mapping.ClientesTiposMap());
            modelBuilder.Configurations.Add(new Mapping.OperacoesTiposClientesMap());
            modelBuilder.Configurations.Add(new Mapping.ClientesAreasMap());

            modelBuilder.Configurations.Add(new Mapping.MacrosSetoresCoordenadasMap());

            modelBuilder.Configurations.Add(new Mapping.EmpresaConfigTipoReferenciaMap());

            modelBuilder.Configurations.Add(new Mapping.OcorrenciaNavegadorMap());

            modelBuilder.Configurations.Add(new Mapping.OcorrenciaNavegadorFotoMap());

            // New mappings can be appended after this line, and they take part in the same model
            // build as every registration above.
            modelBuilder.Configurations.Add(new Mapping.ContestacaoJustificativaAnexoMap());

        }
    }
}
