/*
 * Maps SetorArea onto SETORES_AREAS in the Firebird schema. After setting the database-generated
 * Codigo key and the column names, it links each area to its owning Setor through CodigoSetor.
 * That link is what fills the Areas collection on Setor.
 */
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class SetoresAreasMap : EntityTypeConfiguration<Entidades.SetorArea>
    {
        public SetoresAreasMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            
            // Table & Column Mappings
            ToTable("SETORES_AREAS", "Firebird");

            #region Firebird
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Minerado).HasColumnName("MINERADO");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");

            // HasRequired makes CodigoSetor a non-null foreign key. Each area must point at an
            // existing Setor, and loading Setor.Areas returns the areas whose CodigoSetor equals
            // that Setor's key.
            HasRequired(t => t.Setor).WithMany(d => d.Areas).HasForeignKey(d => d.CodigoSetor);
            #endregion
        }
    }
}
