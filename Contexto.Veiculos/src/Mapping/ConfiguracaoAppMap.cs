/*
 * Maps the app configuration entity onto CONFIG_APP in the Firebird schema, with a generated
 * Codigo key and a fixed-length application name.
 */
namespace Contexto.Veiculos.Mapping
{
    public class ConfiguracaoAppMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<Entidades.ConfiguracaoApp>
    {
        public ConfiguracaoAppMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("CONFIG_APP", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // Property returns the same configuration for Codigo on each call, so this identity
            // setting adds to the column name set above rather than replacing it.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            this.Property(t => t.NomeAplicativo).HasColumnName("NOME_APLICATIVO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");

            // Properties
            this.Property(t => t.NomeAplicativo)
                .IsFixedLength()
                .HasMaxLength(64);
        }
    }
}
