/*
 * Maps TipoUsuario to TIPOS_USUARIOS in the Firebird schema. CODIGO is database-generated, APAGADO
 * is a required one-character flag, and DESCRICAO and NIVEL_ACESSO are plain columns.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
    public class TiposUsuariosMap : EntityTypeConfiguration<TipoUsuario>
    {
        public TiposUsuariosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // The database fills CODIGO on insert, and EF reads it back instead of sending it.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // APAGADO must hold exactly one non-null character. A null value or a value of two or
            // more characters does not fit this fixed-length column.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("TIPOS_USUARIOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.NivelAcesso).HasColumnName("NIVEL_ACESSO");
        }
    }
}
