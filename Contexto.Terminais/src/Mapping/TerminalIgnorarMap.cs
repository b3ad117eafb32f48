/*
 * Maps TerminalIgnorar entities to TERMINAIS_IGNORAR in the Firebird schema, pairing a company
 * code with a terminal group code under an identity key.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Terminais.Entidades;

namespace Contexto.Terminais.Mapping
{
    /// <summary>
    /// Declared internal, so only code in this assembly can create this mapping.
    /// </summary>
    internal class TerminalIgnorarMap : EntityTypeConfiguration<TerminalIgnorar>
    {
        public TerminalIgnorarMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Both codes are marked required, so the model treats their columns as non-nullable.
            this.Property(t => t.CodigoEmpresa)
                .IsRequired();

            this.Property(t => t.CodigoGrupoTerminal)
                .IsRequired();

            this.ToTable("TERMINAIS_IGNORAR", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.CodigoGrupoTerminal).HasColumnName("CODIGO_GRUPO_TERMINAL");            
        }
    }
}
