/*
 * Registers the Entity Framework mapping classes for terminal, panel, template, app configuration,
 * line, vehicle and company entities on a DbModelBuilder. Configurar takes the builder and adds
 * one new configuration object per entity, so each table's mapping comes from its Map class and
 * not from this class.
 */
using System.Data.Entity;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.Terminais.DB;
using Contexto.Terminais.Mapping;
using Contexto.Terminais.Mapping.TebelasConfiguracao;
using Contexto.Terminais.Entidades.TabelasVerticais;
using Contexto.Terminais.Entidades.TebelasConfiguracao;
using Contexto.Terminais.Entidades;

namespace Contexto.Terminais.DB
{
    [ActiveClassUnityContextoDB]
    public class ContextoTerminais : IContextoDominioMap<ContextoTerminais>
    {
        /// <summary>
        /// Adds each configuration to modelBuilder.Configurations. A new entity mapping class only
        /// affects the model if it gets its own Add call here. Each Map is a fresh instance, so no
        /// mapping state is shared between calls.
        /// </summary>
        public void Configurar(DbModelBuilder modelBuilder)
        {
            modelBuilder.Configurations.Add(new DispositivosTerminalMap());
            modelBuilder.Configurations.Add(new PaineisMap());
            modelBuilder.Configurations.Add(new PainelDispositivosMap());
            modelBuilder.Configurations.Add(new PainelLinhaMap());
            modelBuilder.Configurations.Add(new PainelTemplateMap());
            modelBuilder.Configurations.Add(new TemplateConfigColunasMap());
            modelBuilder.Configurations.Add(new TemplateConfigEmpresaMap());
            modelBuilder.Configurations.Add(new TemplateConfigLayoutMap());
            modelBuilder.Configurations.Add(new TemplateConfigMap());
            modelBuilder.Configurations.Add(new TemplateConfigPlataformaMap());
            modelBuilder.Configurations.Add(new TemplateConfigRodapeMap());
            modelBuilder.Configurations.Add(new TemplateConfigVisualizacaoMap());
            modelBuilder.Configurations.Add(new TemplateMap());
            modelBuilder.Configurations.Add(new TurnoPainelMap());
            modelBuilder.Configurations.Add(new TabelasVerticaisRepositoriosMap());
            // These five maps cover the app configuration hierarchy.
            // ConfiguracaoAppVinculacaoCampo holds the key of its ConfiguracaoAppVinculacao and a
            // navigation property to it, so both types need their maps registered here.
            modelBuilder.Configurations.Add(new ConfiguracaoAppMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppTabelaMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppTabelaCampoMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppVinculacaoMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppVinculacaoCampoMap());
            modelBuilder.Configurations.Add(new LinhasTabelaMap());
            modelBuilder.Configurations.Add(new LinhaTerminalMap());
            modelBuilder.Configurations.Add(new LinhaMap());
            modelBuilder.Configurations.Add(new LinhaEnlaceMap());
            // TabVertRepLinhasMap is registered with the line and vehicle maps that follow,
            // separately from TabelasVerticaisRepositoriosMap above.
            modelBuilder.Configurations.Add(new TabVertRepLinhasMap());
            modelBuilder.Configurations.Add(new VeiculosMap());
            modelBuilder.Configurations.Add(new TiposVeiculosMap());
            modelBuilder.Configurations.Add(new EmpresaMap());
            modelBuilder.Configurations.Add(new LinhasTabelasVeiculoMap());
            modelBuilder.Configurations.Add(new TerminalIgnorarMap());
        }
    }
}
