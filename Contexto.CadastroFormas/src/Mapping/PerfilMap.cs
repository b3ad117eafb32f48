/*
 * Maps the Perfil entity to table PERFIL in schema Firebird for Entity Framework 6. It ties each
 * profile to a required parent ItemPerfil, which lists its children in Perfis.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class PerfilMap : EntityTypeConfiguration<Perfil>
    {
        /// <summary>
        /// Identity key: the database assigns Codigo on insert.
        /// </summary>
        public PerfilMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.Descricao)
                .IsRequired()
                .HasMaxLength(100);
            // Required and limited to one character, but without IsFixedLength, so the model keeps
            // this column variable length.
            this.Property(t => t.Apagado)
                .IsRequired()
                .HasMaxLength(1);
            this.Property(t => t.Web)
                .IsRequired();

            // Table & Column Mappings
            this.ToTable("PERFIL", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoPai is the foreign key of the required parent link set up below. A profile
            // cannot be saved unless it points at an ItemPerfil.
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
