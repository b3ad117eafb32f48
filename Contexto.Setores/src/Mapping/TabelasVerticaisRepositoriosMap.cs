/*
 * Configures how Entity Framework maps TabelaVerticalRepositorio to the TAB_VERT_REPOSITORIO table
 * in the Firebird schema: Codigo is a database-generated identity key, Apagado is a required
 * single-character column, and each property is bound to its upper-case column name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the values of the vertical tables to TAB_VERT_REPOSITORIO.
    /// </summary>
    public class TabelasVerticaisRepositoriosMap : EntityTypeConfiguration<TabelaVerticalRepositorio>
    {
        public TabelasVerticaisRepositoriosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // IsFixedLength with HasMaxLength(1) makes the column a one-character fixed-length
            // string rather than a variable-length one.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("TAB_VERT_REPOSITORIO", "Firebird");
            // Configuring Codigo a second time adds the column name to the identity option set
            // above rather than replacing it.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.CodigoTabela).HasColumnName("CODIGO_TABELA");
            this.Property(t => t.CodigoCampo).HasColumnName("CODIGO_CAMPO");
            this.Property(t => t.ValorInteiro).HasColumnName("VALOR_INTEIRO");
            this.Property(t => t.ValorString).HasColumnName("VALOR_STRING");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
        }
    }
}
