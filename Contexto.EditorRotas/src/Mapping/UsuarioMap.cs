/*
 * Entity Framework 6 configuration that maps Usuario to the USUARIOS table in the Firebird schema.
 * Only Codigo is configured, as a database-assigned identity key, so the other properties use EF6
 * default column names.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorRotas.Entidades;

namespace Contexto.EditorRotas.Mapping
{
    public class UsuarioMap : EntityTypeConfiguration<Usuario>
    {
        public UsuarioMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            Property(t => t.Codigo)
               .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity); 

            // Table & Column Mappings
            this.ToTable("USUARIOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
        }
    }
}
