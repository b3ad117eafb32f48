/*
 * Maps each coordinate point of a Forma onto FORMAS_COORDENADAS under the Firebird schema, with a
 * generated key and a required link back to its owning Forma.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class FormasCoordenadasMap : EntityTypeConfiguration<FormaCoordenada>
    {
        public FormasCoordenadasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("FORMAS_COORDENADAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // The column name is CODIGOFORMA with no underscore, and the string must stay exactly
            // as the table names it.
            this.Property(t => t.CodigoForma).HasColumnName("CODIGOFORMA");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");

            // Relationships
            this.HasRequired(t => t.Forma)
                .WithMany(t => t.Coordenadas)
                .HasForeignKey(d => d.CodigoForma);
        }
    }
}
