/*
 * Maps LinhaEnlacePontoOnibus onto LINHAS_ENLACES_PONTOS_ONIBUS in schema Firebird, with a
 * database-generated Codigo key and each row tied to exactly one LinhaEnlace through CodigoEnlace.
 */
using Contexto.CadastroFormas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.CadastroFormas.Mapping
{
    public class LinhaEnlacePontoOnibusMap : EntityTypeConfiguration<LinhaEnlacePontoOnibus>
    {
        public LinhaEnlacePontoOnibusMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("LINHAS_ENLACES_PONTOS_ONIBUS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoEnlace is the foreign key of the required link below. Every row must reference
            // an existing LinhaEnlace and then appears in its LinhasEnlacesPontosOnibus
            // collection.
            this.Property(t => t.CodigoEnlace).HasColumnName("CODIGOENLACE");
            this.Property(t => t.CodigoGrupoEntidade).HasColumnName("CODIGOGRUPOENTIDADE");
            this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");
            this.Property(t => t.Distancia).HasColumnName("DISTANCIA");
            // This column uses an underscore, DISTANCIA_PERCENTUAL, while the itinerary table
            // names the same property DISTANCIAPERCENTUAL.
            this.Property(t => t.DistanciaPercentual).HasColumnName("DISTANCIA_PERCENTUAL");

            // Relationships
            this.HasRequired(t => t.LinhaEnlace)
                .WithMany(t => t.LinhasEnlacesPontosOnibus)
                .HasForeignKey(d => d.CodigoEnlace);
        }
    }
}
