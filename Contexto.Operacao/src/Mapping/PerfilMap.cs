/*
 * Maps Perfil to the PERFIL table in the Firebird schema with identity key Codigo, a required
 * Descricao of up to 100 characters, a required Apagado of up to 1 and a required Web. Profiles
 * form a tree through a required self-reference: ItemPerfil is the parent, found by CodigoPai, and
 * Perfis lists its children.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class PerfilMap : EntityTypeConfiguration<Perfil>
    {
        public PerfilMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            this.Property(t => t.Descricao)
                .IsRequired()
                .HasMaxLength(100);

            this.Property(t => t.Apagado)
                .IsRequired()
                .HasMaxLength(1);

            this.Property(t => t.Web)
                .IsRequired();

            // Table & Column Mappings
            this.ToTable("PERFIL", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // Because the relationship is required, every profile needs a CodigoPai that names an
            // existing Perfil, and EF6 by convention sets cascade delete on required
            // relationships.
            this.Property(t => t.CodigoPai).HasColumnName("CODIGOPAI");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Tag).HasColumnName("TAG");
            this.Property(t => t.TipoMenu).HasColumnName("TIPOMENU");
            this.Property(t => t.Web).HasColumnName("WEB");

            // Relationships
            this.HasRequired(t => t.ItemPerfil)
                .WithMany(t => t.Perfis)
                .HasForeignKey(d => d.CodigoPai);

        }
    }
}
