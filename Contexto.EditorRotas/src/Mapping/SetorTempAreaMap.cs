/*
 * Entity Framework 6 configuration that maps SetorTempArea to SETORES_TEMP_AREAS in the Firebird
 * schema, with a database-assigned Codigo and columns for the temporary sector key and the
 * description.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorRotas.Entidades;

namespace Contexto.EditorRotas.Mapping
{
    internal class SetorTempAreaMap : EntityTypeConfiguration<SetorTempArea>
    {
        public SetorTempAreaMap()
        {            
            // Primary Key
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
               .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity); 

            // Table & Column Mappings
            ToTable("SETORES_TEMP_AREAS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoSetorTemp is the foreign key for the required Setor navigation below, whose
            // Areas collection lists this area.
            Property(t => t.CodigoSetorTemp).HasColumnName("CODIGO_SETOR_TEMP");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");

            // Relationships
            HasRequired(t => t.Setor)
            .WithMany(t => t.Areas)
            .HasForeignKey(d => d.CodigoSetorTemp);
        }
    }
}
