/*
 * Entity Framework 6 configuration that maps SetorTemp to SETORES_TEMP in the Firebird schema,
 * with a database-assigned Codigo and a required link to SetorAtivo.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorRotas.Mapping
{
    public class SetorTempMap : EntityTypeConfiguration<SetorTemp>
    {
        public SetorTempMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("SETORES_TEMP", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // Only Codigo and CodigoSetorAtivo get explicit column names, and any other SetorTemp
            // property falls back to an EF6 column named after the property.
            Property(t => t.CodigoSetorAtivo).HasColumnName("CODIGO_SETOR_ATIVO");

            // Relationships
            HasRequired(x => x.SetorAtivo).WithMany(x => x.SetorTemp).HasForeignKey(x => x.CodigoSetorAtivo);
        }
    }
}
