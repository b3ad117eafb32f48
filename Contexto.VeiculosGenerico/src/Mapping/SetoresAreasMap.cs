using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class SetoresAreasMap : EntityTypeConfiguration<SetorArea>
    {
        public SetoresAreasMap()
        {
            HasKey(t => t.Codigo);
            // Identity: EF omits Codigo on insert and reads back the value the database assigns.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("SETORES_AREAS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Minerado).HasColumnName("MINERADO");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");

            // Required: an area cannot be saved without a CodigoSetor, and it appears in that
            // Setor's Areas collection.
            HasRequired(t => t.Setor)
                .WithMany(t => t.Areas)
                .HasForeignKey(d => d.CodigoSetor);
        }
    }
}
