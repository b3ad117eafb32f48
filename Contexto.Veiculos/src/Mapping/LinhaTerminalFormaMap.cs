namespace Contexto.Veiculos.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Contexto.Veiculos.Entidades;

    /// <summary>
    /// Maps a database view rather than a table. Writes through this entity depend on the view
    /// being updatable.
    /// </summary>
    public class LinhaTerminalFormaMap : EntityTypeConfiguration<LinhaTerminalForma>
    {
        /// <summary>
        /// Identity generation is declared on a view key. EF will expect the database to supply it
        /// on insert.
        /// </summary>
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
            // The foreign key is CodigoTerminal, but it points to LinhaTerminal. Each row links a
            // route terminal to a shape, and both must exist.
            this.HasRequired(t => t.LinhaTerminal)
                .WithMany(t => t.LinhasTerminaisFormas)
                .HasForeignKey(d => d.CodigoTerminal);

        }
    }
}
