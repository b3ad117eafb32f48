/*
 * Maps the ReferenciaArea entity to REFERENCIAS_AREAS in the Firebird schema with a
 * database-generated Codigo key; the reference, sector and macro-sector codes are mapped only as
 * columns, with no relationship declared.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class ReferenciasAreasMap : EntityTypeConfiguration<ReferenciaArea>
    {
        public ReferenciasAreasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("REFERENCIAS_AREAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoReferencia).HasColumnName("CODIGOREFERENCIA");
            this.Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            this.Property(t => t.CodigoMacroSetor).HasColumnName("CODIGOMACROSETOR");
            // Apagado here gets only a column name, without the required one-character facets set
            // on Referencia.
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
        }
    }
}
