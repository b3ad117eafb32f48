using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps to TAB_VERT_REP_FORMAS, linking a Forma to a group.
    /// </summary>
    public class TabelaVerticalRepositorioFormaMap: EntityTypeConfiguration<TabelaVerticalRepositorioForma>
    {
        public TabelaVerticalRepositorioFormaMap()
        {
            this.HasKey(t => t.Codigo);

            this
                .Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Required single fixed character. A null fails validation on SaveChanges.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.ToTable("TAB_VERT_REP_FORMAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoForma).HasColumnName("CODIGO_FORMA");
            // CodigoGrupo is a plain column with no navigation.
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");

            // Required: CODIGO_FORMA must reference an existing Forma, whose TabVertRepFormas
            // collection lists these rows.
            this.HasRequired(t => t.Forma)
                .WithMany(t => t.TabVertRepFormas)
                .HasForeignKey(d => d.CodigoForma);
        }
    }
}
