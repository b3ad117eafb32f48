/*
 * Supplies the Entity Framework model setup for the chat web database by registering entity
 * mapping classes on a DbModelBuilder. Configurar receives a builder from whoever builds the model
 * and adds one configuration object per mapped type: the app configuration tables, fields and
 * links, plus alert settings, conversations, groups and their members, messages and their views,
 * user types, sessions, vehicle types and the vertical table repository. The class keeps no state
 * of its own.
 */
using Contexto.ChatWeb.Entidades;
using Contexto.ChatWeb.Entidades.TebelasConfiguracao;
using Contexto.ChatWeb.Mapping;
using Contexto.ChatWeb.Mapping.TabelasConfiguracao;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Data.Entity;

namespace Contexto.ChatWeb.DB
{
    /// <summary>
    /// Contexto do banco chat web
    /// </summary>
    [ActiveClassUnityContextoDB]
    public class ContextoChatWeb : IContextoDominioMap<ContextoChatWeb>
    {
        #region [ Metódos ]

        /// <summary>
        /// Only appends to the builder it is given, so a new entity in this database needs its map
        /// added here as well.
        /// </summary>
        public void Configurar(DbModelBuilder modelBuilder)
        {
            modelBuilder.Configurations.Add(new ConfiguracaoAppMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppTabelaCampoMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppTabelaMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppVinculacaoCampoMap());
            modelBuilder.Configurations.Add(new ConfiguracaoAppVinculacaoMap());
            modelBuilder.Configurations.Add(new ConfiguracoesAvisosMap());
            modelBuilder.Configurations.Add(new ConversaMap());
            modelBuilder.Configurations.Add(new GrupoChatMap());
            modelBuilder.Configurations.Add(new IntegrantesGrupoMap());
            modelBuilder.Configurations.Add(new MensagemMap());
            modelBuilder.Configurations.Add(new MensagemVisualizacaoMap());
            modelBuilder.Configurations.Add(new TipoUsuarioMap());
            modelBuilder.Configurations.Add(new TabelaVerticalRepositorioMap());
            modelBuilder.Configurations.Add(new SessaoMap());
            modelBuilder.Configurations.Add(new TiposVeiculosMap());
        }
        #endregion
    }
}
