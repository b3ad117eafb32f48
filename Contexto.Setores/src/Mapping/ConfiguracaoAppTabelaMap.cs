/*
 * Maps ConfiguracaoAppTabela onto CONFIG_APP_TABELAS. Codigo is generated by the database on
 * insert, and EF reads it back after SaveChanges. Each row must reference one ConfiguracaoApp
 * through CodigoConfiguracaoApp, which fills that entity's ConfiguracaoAppTabela collection.
 */
using Contexto.Setores.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Declared internal, so only code in this assembly can create it.
    /// </summary>
    internal class ConfiguracaoAppTabelaMap : EntityTypeConfiguration<ConfiguracaoAppTabela>
    {
        public ConfiguracaoAppTabelaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("CONFIG_APP_TABELAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // The property name is singular but the column name is plural, so renaming either side
            // means updating this line.
            this.Property(t => t.CodigoTabelaVertical).HasColumnName("CODIGO_TABELAS_VERTICAIS");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            // This column is the foreign key for the required relationship below.
            this.Property(t => t.CodigoConfiguracaoApp).HasColumnName("CODIGO_CONFIG_APP");

            // Relationships
            this.HasRequired(t => t.ConfiguracaoApp)
                .WithMany(t => t.ConfiguracaoAppTabela)
                .HasForeignKey(d => d.CodigoConfiguracaoApp);
      
        }
    }
}
