/*
 * Maps desvio points onto the LINHAS_ENL_DESV_PONTOS table under the Firebird schema. Each point
 * gets a store-generated key, one column per property and an optional link to a Rotograma, whose
 * PontosDesvios collection holds the points. Entity Framework runs this constructor while it
 * builds the model, so these settings apply to every query and save of the entity.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class EnlacesDesviosPontosMap : EntityTypeConfiguration<EnlaceDesvioPonto>
    {
        public EnlacesDesviosPontosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // Identity means EF leaves Codigo out of inserts and reads the value the database
            // generates back into the entity after saving.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("LINHAS_ENL_DESV_PONTOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoDesvio is mapped as a plain value, and no relationship is declared for it in
            // this mapping.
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
