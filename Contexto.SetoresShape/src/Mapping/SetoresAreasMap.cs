using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.SetoresShape.Entidades;

namespace Contexto.SetoresShape.Mapping
{
    /// <summary>
    /// Maps SetorArea onto SETORES_AREAS; each area belongs to one sector and owns the coordinates
    /// whose CODIGOAREA points at it.
    /// </summary>
    public class SetoresAreasMap : EntityTypeConfiguration<SetorArea>
    {
        public SetoresAreasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("SETORES_AREAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Minerado).HasColumnName("MINERADO");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");

            // Relationships
            this.HasRequired(t => t.Setor)
                .WithMany(t => t.Areas)
                .HasForeignKey(d => d.CodigoSetor);

            this.HasMany(t => t.Coordenadas)
                .WithRequired()
                .HasForeignKey(d => d.CodigoArea);
        }
    }
}
