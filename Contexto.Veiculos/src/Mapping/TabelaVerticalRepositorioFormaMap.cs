using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps the link between a form and a value group to TAB_VERT_REP_FORMAS. CodigoGrupo is only a
    /// column here, with no navigation.
    /// </summary>
    public class TabelaVerticalRepositorioFormaMap: EntityTypeConfiguration<TabelaVerticalRepositorioForma>
    {
        public TabelaVerticalRepositorioFormaMap()
        {
            // The key is declared explicitly and filled by the database identity, so it is not set
            // on insert.
            this.HasKey(t => t.Codigo);

            // Database generated config property: Codigo
            this
                .Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // A required one-character flag; a null value is rejected on save.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.ToTable("TAB_VERT_REP_FORMAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoForma).HasColumnName("CODIGO_FORMA");
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");

            // Relationships
            this.HasRequired(t => t.Forma)
                .WithMany(t => t.TabVertRepFormas)
                .HasForeignKey(d => d.CodigoForma);

        }
    }
}
