/*
 * Maps ReferenciaArea to REFERENCIAS_AREAS in the Firebird schema with Codigo as a
 * database-generated key. The remaining properties go to upper-case columns of the same name.
 */
using Contexto.Setores.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class ReferenciasAreasMap : EntityTypeConfiguration<ReferenciaArea>
    {
        public ReferenciasAreasMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            // Identity means a Codigo set before insert is not sent, and EF reads the generated
            // value back after SaveChanges.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("REFERENCIAS_AREAS", "Firebird");
            
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoReferencia).HasColumnName("CODIGOREFERENCIA");
            Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            Property(t => t.CodigoMacroSetor).HasColumnName("CODIGOMACROSETOR");
            Property(t => t.Apagado).HasColumnName("APAGADO");
        }
    }
}
