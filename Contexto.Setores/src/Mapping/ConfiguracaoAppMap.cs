/*
 * Maps ConfiguracaoApp onto CONFIG_APP with a database-generated Codigo key. The table and
 * vinculacao maps point at this entity through their required foreign keys.
 */
using Contexto.Setores.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class ConfiguracaoAppMap : EntityTypeConfiguration<ConfiguracaoApp>
    {
        public ConfiguracaoAppMap()
        {
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // The second argument is the schema name.
            this.ToTable("CONFIG_APP", "Firebird");

            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.NomeAplicativo).HasColumnName("NOME_APLICATIVO");
            // No relationship is configured here.
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
        }
    }
}
