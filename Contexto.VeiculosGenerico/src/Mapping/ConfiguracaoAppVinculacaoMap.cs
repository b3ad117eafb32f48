/*
 * Maps the ConfiguracaoAppVinculacao entity onto the CONFIG_APP_VINCULACAO table and makes each
 * row belong to one ConfiguracaoApp. The class is internal to its assembly. Codigo is the key, and
 * the database fills it on insert.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    internal class ConfiguracaoAppVinculacaoMap : EntityTypeConfiguration<ConfiguracaoAppVinculacao>
    {
          #region Metodos

        public ConfiguracaoAppVinculacaoMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Table & Column Mappings
            ToTable("CONFIG_APP_VINCULACAO", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.CodigoVinculacaoTabelas).HasColumnName("CODIGO_VINCULACOES_TABELAS");
            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            Property(t => t.CodigoConfiguracaoApp).HasColumnName("CODIGO_CONFIGURACAO_APP");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");

            // Identificador and Descricao are both fixed-width columns of 64 characters.
            Property(t => t.Identificador).IsFixedLength().HasMaxLength(64);
            Property(t => t.Descricao).IsFixedLength().HasMaxLength(64);

            // Each row needs a CodigoConfiguracaoApp that matches an existing ConfiguracaoApp,
            // whose ConfiguracaoAppVinculacao collection then lists the row.
            HasRequired(t => t.ConfiguracaoApp).WithMany(n => n.ConfiguracaoAppVinculacao).HasForeignKey(t => t.CodigoConfiguracaoApp);
        }
        #endregion
    }
}
