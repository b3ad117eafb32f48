/*
 * Registers the Entity Framework 6 mapping configurations for this domain context on a model
 * builder. Configurar takes the DbModelBuilder passed in and adds one new instance of each map
 * class from the Mapping namespace to its Configurations registrar. The model later built from
 * that builder then carries the settings those maps declare. The class holds no fields, so every
 * call creates fresh map objects and changes only the builder it receives.
 */
namespace Contexto.CadastroFormas.DB
{
	using InfraEstrutura.Geral;
	using InfraEstrutura.Geral.Dominio.Contexto;
	using System.Data.Entity;

	/// <summary>
	/// The class passes itself as the type argument of IContextoDominioMap, so the interface is
	/// closed over this exact context type.
	/// </summary>
	[ActiveClassUnityContextoDB]
	public class ContextoCadastroFormas : IContextoDominioMap<ContextoCadastroFormas>
	{
		/// <summary>
		/// Must run while the builder is still being configured, before its model is built, because
		/// maps added after a model has been built from the builder do not change that model.
		/// </summary>
		public void Configurar(DbModelBuilder modelBuilder)
		{
			// The maps are listed alphabetically by class name. Entity Framework applies
			// registered configurations together when the model is built, so a map's place in this
			// list is only for reading.
			modelBuilder.Configurations.Add(new Mapping.AlarmeEventoMap());
			modelBuilder.Configurations.Add(new Mapping.AlarmeMap());
			modelBuilder.Configurations.Add(new Mapping.AplicativoDalnoliaMap());
			modelBuilder.Configurations.Add(new Mapping.ConfiguracaoConvocacaoMap());
			modelBuilder.Configurations.Add(new Mapping.ConvocacaoMotoristaMap());
			modelBuilder.Configurations.Add(new Mapping.DispositivoEventoParamMap());
			modelBuilder.Configurations.Add(new Mapping.DispositivosEventosMap());
			modelBuilder.Configurations.Add(new Mapping.DispositivosMap());
			modelBuilder.Configurations.Add(new Mapping.DispositivosStatusSensoresMap());
			modelBuilder.Configurations.Add(new Mapping.EmpresaMap());
			modelBuilder.Configurations.Add(new Mapping.EnlaceDesvioMap());
			modelBuilder.Configurations.Add(new Mapping.EnlaceDesvioPontoMap());
			modelBuilder.Configurations.Add(new Mapping.FiltroUsuarioMap());
			modelBuilder.Configurations.Add(new Mapping.FiltroUsuarioVeiculoMap());
			modelBuilder.Configurations.Add(new Mapping.FormaCoordenadaMap());
			// An entity whose map is not added here falls back to Code First conventions if the
			// model reaches it. A new map class therefore needs its own Add line, or its settings
			// are never applied.
			modelBuilder.Configurations.Add(new Mapping.FormaMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaCobradorMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaEnlaceExclusaoMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaEnlaceItinerarioMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaEnlaceMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaEnlacePontoOnibusMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaEntidadeMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaFormaMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaItinerarioMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaJornadaTrocaVeiculoMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaMotoristaMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaTabelaJornadaTrocaVeiculoMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaTabelaMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaTabelaVeiculoMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaTerminalFormaMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaTerminalMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaTerminalPontoOnibusMap());
			modelBuilder.Configurations.Add(new Mapping.LinhaTerminalPontoOnibusRFIDMap());
			// The convocacao maps (ConfiguracaoConvocacaoMap, ConvocacaoMotoristaMap,
			// LogConvocacaoMap, VinculoConvocacaoAlarmeMap) are separate registrations, and each
			// type is configured only through its own map instance.
			modelBuilder.Configurations.Add(new Mapping.LogConvocacaoMap());
			modelBuilder.Configurations.Add(new Mapping.OperacaoTecnologiaMap());
			modelBuilder.Configurations.Add(new Mapping.OperacoesMap());
			modelBuilder.Configurations.Add(new Mapping.PastaAutenticadorMap());
			modelBuilder.Configurations.Add(new Mapping.PerfilMap());
			modelBuilder.Configurations.Add(new Mapping.PeriodoMap());
			modelBuilder.Configurations.Add(new Mapping.PermissaoMap());
			modelBuilder.Configurations.Add(new Mapping.RastreamentoHistoricoMap());
			modelBuilder.Configurations.Add(new Mapping.RastreamentoPeriodicoMap());
			modelBuilder.Configurations.Add(new Mapping.RotogramaMap());
			modelBuilder.Configurations.Add(new Mapping.TabelasVerticaisEntidadesMap());
			modelBuilder.Configurations.Add(new Mapping.TabelaVerticalCampoMap());
			modelBuilder.Configurations.Add(new Mapping.TabelaVerticalRepositorioFormaMap());
			modelBuilder.Configurations.Add(new Mapping.TabelaVerticalRepositorioLinhaMap());
			modelBuilder.Configurations.Add(new Mapping.TabelaVerticalRepositorioMap());
			modelBuilder.Configurations.Add(new Mapping.TipoAcessoComponenteMap());
			modelBuilder.Configurations.Add(new Mapping.TipoAlarmeMotoristaMap());
			modelBuilder.Configurations.Add(new Mapping.TipoUsuarioMap());
			modelBuilder.Configurations.Add(new Mapping.TipoVeiculoMap());
			modelBuilder.Configurations.Add(new Mapping.UsuarioAplicativosMap());
			modelBuilder.Configurations.Add(new Mapping.UsuarioAutenticadorMap());
			modelBuilder.Configurations.Add(new Mapping.UsuarioComponenteMap());
			modelBuilder.Configurations.Add(new Mapping.UsuarioLinhasMap());
			modelBuilder.Configurations.Add(new Mapping.UsuarioMap());
			modelBuilder.Configurations.Add(new Mapping.UsuarioUrlMap());
			modelBuilder.Configurations.Add(new Mapping.VeiculoAlarmeInfDinMap());
			modelBuilder.Configurations.Add(new Mapping.VeiculoAlarmeMap());
			modelBuilder.Configurations.Add(new Mapping.VeiculoAlarmeParametroMap());
			modelBuilder.Configurations.Add(new Mapping.VeiculoATelemetriaMotoristaMap());
			modelBuilder.Configurations.Add(new Mapping.VeiculoDispositivoMap());
			modelBuilder.Configurations.Add(new Mapping.VeiculoDispositivoPeriodicoMap());
			modelBuilder.Configurations.Add(new Mapping.VeiculoMap());
			modelBuilder.Configurations.Add(new Mapping.VeiculosUsuarioMap());
			modelBuilder.Configurations.Add(new Mapping.VinculoConvocacaoAlarmeMap());
			// This is the last registration in the alphabetical run. A new entity map belongs at
			// its alphabetical place above, with one Add call per map instance.
			modelBuilder.Configurations.Add(new Mapping.VinculoUsuariosMap());
		}
	}
}
