using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    /// <summary>
    /// Maps LinhaTerminalForma onto the view VIEW_LINHAS_TERMINAIS_FORMAS as if it were a table, so
    /// any insert or update is sent against that view name.
    /// </summary>
    public class LinhaTerminalFormaMap : EntityTypeConfiguration<LinhaTerminalForma>
    {
        public LinhaTerminalFormaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VIEW_LINHAS_TERMINAIS_FORMAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoTerminal).HasColumnName("CODIGO_TERMINAL");
            this.Property(t => t.CodigoForma).HasColumnName("CODIGO_FORMA");

            // Relationships
            this.HasRequired(t => t.Forma)
                .WithMany(t => t.LinhasTerminaisFormas)
                .HasForeignKey(d => d.CodigoForma);

            // The terminal link uses CODIGO_TERMINAL as its foreign key, and both links are
            // required.
            this.HasRequired(t => t.LinhaTerminal)
                .WithMany(t => t.LinhasTerminaisFormas)
                .HasForeignKey(d => d.CodigoTerminal);
        }
    }
}
