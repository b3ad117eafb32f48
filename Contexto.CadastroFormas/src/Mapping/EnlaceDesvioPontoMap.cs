/*
 * Configures how Entity Framework maps EnlaceDesvioPonto to the LINHAS_ENL_DESV_PONTOS table in
 * the Firebird schema: the key, each column name, and an optional link to Rotograma, whose
 * PontosDesvios collection lists these rows. EF6 applies these settings only once an instance is
 * added to a model builder's configurations.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.CadastroFormas.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.CadastroFormas.Mapping
{
    public class EnlaceDesvioPontoMap : EntityTypeConfiguration<EnlaceDesvioPonto>
    {
        public EnlaceDesvioPontoMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // The database generates Codigo on insert, so EF leaves it out of the INSERT and reads
            // the new value back after saving.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("LINHAS_ENL_DESV_PONTOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoDesvio).HasColumnName("CODIGO_DESVIO");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Distancia).HasColumnName("DISTANCIA");
            this.Property(t => t.DistanciaPercentual).HasColumnName("DISTANCIA_PERCENTUAL");
            this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");
            this.Property(t => t.CodigoRotograma).HasColumnName("CODIGO_ROTOGRAMA");

            // Relationships
            this.HasOptional(t => t.Rotograma)
                .WithMany(t => t.PontosDesvios)
                .HasForeignKey(d => d.CodigoRotograma);
        }
    }
}
