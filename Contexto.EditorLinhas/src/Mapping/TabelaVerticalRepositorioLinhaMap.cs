/*
 * Maps the repository line entity onto table TAB_VERT_REP_LINHAS, schema "Firebird", for Entity
 * Framework 6, with a database-generated key, a required one-character Apagado flag and a required
 * parent repository.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class TabelaVerticalRepositorioLinhaMap: EntityTypeConfiguration<TabelaVerticalRepositorioLinha>
    {
        public TabelaVerticalRepositorioLinhaMap()
        {
            this.HasKey(t => t.Codigo);

            this
                .Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.ToTable("TAB_VERT_REP_LINHAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");

            // CODIGO_GRUPO holds the parent's Codigo key, not the parent's own CodigoGrupo column;
            // because the link is required, every line must reference an existing repository row.
            this.HasRequired(t => t.Repositorio)
                .WithMany(t => t.TabVertLinhas)
                .HasForeignKey(d => d.CodigoGrupo);
        }
    }
}
