/*
 * Maps user types to TIPOS_USUARIOS in the Firebird schema. It has a database-generated key, a
 * description, an access level and a required one-character Apagado flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;

namespace Contexto.DemandaTarefa.Mapping
{
    public class TiposUsuariosMap : EntityTypeConfiguration<TipoUsuario>
    {
        public TiposUsuariosMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Fixed length 1 makes the column a single character, and a null or longer value fails
            // EF validation on save.
            Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            ToTable("TIPOS_USUARIOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.NivelAcesso).HasColumnName("NIVEL_ACESSO");
        }
    }
}
