/*
 * Registers the mapping configurations of the line-editor data model on an Entity Framework 6
 * DbModelBuilder. ContextoEditorLinhas has one method, Configurar. It takes the builder from its
 * caller and adds one newly built mapping object per entity to modelBuilder.Configurations. The
 * class keeps no state, so calls do not depend on one another or on their order. The table, key
 * and relationship rules live in the Mapping classes; this method only decides which of them
 * become part of the model.
 */
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Data.Entity;

namespace Contexto.EditorLinhas.DB
{
    /// <summary>
    /// It implements IContextoDominioMap with its own type as the type argument and carries the
    /// ActiveClassUnityContextoDB attribute. It has no fields and no constructor logic, so every
    /// instance behaves the same.
    /// </summary>
    [ActiveClassUnityContextoDB]
	public class ContextoEditorLinhas : IContextoDominioMap<ContextoEditorLinhas>
    {
        /// <summary>
        /// Expects a non-null builder: the first Add dereferences modelBuilder, so a null argument
        /// throws NullReferenceException before any mapping is registered. Each call creates new
        /// mapping instances, so calling it for two different builders shares no configuration
        /// objects between them.
        /// </summary>
        public void Configurar(DbModelBuilder modelBuilder)
        {
            // Each Add hands one mapping object to the builder's configuration registrar, and the
            // builder applies its rules when it produces the model, not at the moment of the Add.
            // Type names are written in full with the Contexto.EditorLinhas.Mapping namespace, so
            // no using directive for that namespace is needed.
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.AlarmeEventoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.AlarmeMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.AplicativoDalnoliaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.ConfiguracaoConvocacaoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.ConvocacaoMotoristaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.DispositivoEventoParamMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.DispositivosEventosMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.DispositivosMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.DispositivosStatusSensoresMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.EmpresaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.EnlaceDesvioMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.EnlaceDesvioPontoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.FiltroUsuarioMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.FiltroUsuarioVeiculoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.FormaCoordenadaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.FormaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaCobradorMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaEnlaceExclusaoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaEnlaceItinerarioMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaEnlaceMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaEnlacePontoOnibusMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaEntidadeMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaItinerarioMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaFormaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaJornadaTrocaVeiculoMap());
            // The order of these calls carries no dependency. LinhaMap can come after the mappings
            // of related entities such as LinhaEnlaceMap because relationships are resolved once
            // the whole model is built.
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaMotoristaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaTabelaJornadaTrocaVeiculoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaTabelaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaTabelaVeiculoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaTerminalFormaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaTerminalMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaTerminalPontoOnibusMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LinhaTerminalPontoOnibusRFIDMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.LogConvocacaoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.OperacaoTecnologiaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.OperacoesMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.PastaAutenticadorMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.PeriodoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.RastreamentoHistoricoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.RastreamentoPeriodicoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.RotogramaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.TabelaVerticalRepositorioFormaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.TabelaVerticalRepositorioLinhaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.TabelaVerticalRepositorioMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.TerminaisLinhasMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.TerminalCoordenadasMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.TipoAcessoComponenteMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.TipoAlarmeMotoristaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.TipoUsuarioMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.TipoVeiculoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.UsuarioAplicativosMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.UsuarioAutenticadorMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.UsuarioComponenteMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.UsuarioLinhasMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.UsuarioUrlMap());
            // UsuarioMap comes after other Usuario-prefixed mappings that may point to it; this
            // works for the same reason, since every registered configuration is present before
            // the model is assembled.
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.UsuarioMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.VeiculoAlarmeInfDinMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.VeiculoAlarmeMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.VeiculoAlarmeParametroMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.VeiculoATelemetriaMotoristaMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.VeiculoDispositivoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.VeiculoDispositivoPeriodicoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.VeiculoMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.VeiculosUsuarioMap());
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.VinculoConvocacaoAlarmeMap());
            // Last registration. A mapping class under Contexto.EditorLinhas.Mapping that is not
            // added here applies none of its fluent rules through this method, so each new mapping
            // needs its own Add line in this list.
            modelBuilder.Configurations.Add(new Contexto.EditorLinhas.Mapping.VinculoUsuariosMap());
        }
    }
}
