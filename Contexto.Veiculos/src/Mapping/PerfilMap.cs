using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps PERFIL, the menu profiles, which form a tree through CodigoPai.
    /// </summary>
    public class PerfilMap : EntityTypeConfiguration<Perfil>
    {
        public PerfilMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Descricao is required and capped at 100 characters; longer or null values fail
            // validation before the save.
            this.Property(t => t.Descricao)
                .IsRequired()
                .HasMaxLength(100);

            // Apagado is required with a length of 1; unlike the status flags it is not set to
            // fixed length.
            this.Property(t => t.Apagado)
                .IsRequired()
                .HasMaxLength(1);

            this.Property(t => t.Web)
                .IsRequired();

            // Table & Column Mappings
            this.ToTable("PERFIL", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoPai is the foreign key of the required parent relationship below, so every
            // profile must point to an existing parent row.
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
