/*
 * Entity Framework mapping that binds LinhaEnlaceExclusao to table LINHAS_ENLACES_EXCLUSAO in
 * schema Firebird, with a database-generated key and a required link to LinhaEnlace through
 * CodigoEnlace.
 */
using Contexto.EditorLinhas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorLinhas.Mapping
{
    public class LinhaEnlaceExclusaoMap : EntityTypeConfiguration<LinhaEnlaceExclusao>
    {
        public LinhaEnlaceExclusaoMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // A null Apagado, or one longer than one character, fails Entity Framework validation
            // before any write.
            this.Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

            this.ToTable("LINHAS_ENLACES_EXCLUSAO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoEnlace).HasColumnName("CODIGO_ENLACE");
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");

            // Every exclusion row must point to a LinhaEnlace.
            this.HasRequired(t => t.LinhaEnlace)
                .WithMany(t => t.LinhasEnlacesExclusao)
                .HasForeignKey(d => d.CodigoEnlace);
        }
    }
}
