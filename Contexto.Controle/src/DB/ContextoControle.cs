/*
 * Registers Entity Framework table mappings for the control context with the DbModelBuilder it is
 * given. Configurar adds one mapping object per entity, grouped into user, configuration,
 * vertical-table, operational-assistant and macro/operation sections. The class holds no state of
 * its own; the code that builds the model must call Configurar with its builder before the model
 * is used.
 */
using System.Data.Entity;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.Controle.Entidades;
using Contexto.Controle.Entidades.TabelasConfiguracao;
using Contexto.Controle.Entidades.TebelasConfiguracao;
using Contexto.Controle.Entidades.TabelasVerticais;
using Contexto.Controle.Mapping;
using Contexto.Controle.Mapping.TabelasVerticais;
using Contexto.Controle.Mapping.TebelasConfiguracao;

namespace Contexto.Controle.DB
{
    [ActiveClassUnityContextoDB]
    public class ContextoControle : IContextoDominioMap<ContextoControle>
    {
        #region Membros de IContextoDominioMap<ContextoControle>
        /// <summary>
        /// Each Add call gives a configuration object to the builder's registrar. An entity whose
        /// map is not added here gets no mapping from this method, so a new map must be appended in
        /// its matching region.
        /// </summary>
        public void Configurar(DbModelBuilder modelBuilder)
        {
            modelBuilder.Configurations.Add(new UsuarioMap());

            #region Mapeamento das Tabelas de Configurações
            modelBuilder.Configurations.Add(new ConfiguracaoAppMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppTabelaCampoMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppTabelaMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppVinculacaoCampoMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppVinculacaoMap());
            // The Mapping.TebelasConfiguracao prefix ties this map to that namespace, whatever the
            // other imported namespaces contain.
            modelBuilder.Configurations.Add(new Mapping.TebelasConfiguracao.ConfiguracaoAppScriptMap());
            #endregion

            #region Mapeamento das Tabelas de Verticais
            modelBuilder.Configurations.Add(new TabelasVerticaisCamposMap());
            modelBuilder.Configurations.Add(new TabelasVerticaisMap());
            modelBuilder.Configurations.Add(new VinculacaoTabelaMap());
            modelBuilder.Configurations.Add(new TabelasVerticaisRepositoriosMap());
            modelBuilder.Configurations.Add(new VinculacaoAgrupamentoMap());
            modelBuilder.Configurations.Add(new VinculacaoRegistroMap());
            #endregion

            #region Mapeamento das Tabelas de Assistentes Operacionais
            // The assistant maps cover alerts, messages, configuration, application, app-config,
            // history and macro links.
            modelBuilder.Configurations.Add(new AssistenteOpAlertasMap());
            modelBuilder.Configurations.Add(new AssistenteOpMensagensMap());
            modelBuilder.Configurations.Add(new AssistenteOpConfigMap());
            modelBuilder.Configurations.Add(new AssistenteOpConfigAplicacaoMap());
            modelBuilder.Configurations.Add(new AssistenteOpConfigAppConfigMap());
            modelBuilder.Configurations.Add(new AssistenteOpConfigHistoricoMap());
            modelBuilder.Configurations.Add(new AssistenteOpConfigMacroMap());
            #endregion

            #region Mapeamento das Tabelas de Macros e Operações
            modelBuilder.Configurations.Add(new MacroMap());
            modelBuilder.Configurations.Add(new MacroArvoreMap());
            modelBuilder.Configurations.Add(new OperacoesMap());
            #endregion
        }
        #endregion
    }
}
