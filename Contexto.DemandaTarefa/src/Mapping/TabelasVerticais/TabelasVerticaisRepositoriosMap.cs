/*
 * Entity Framework fluent configuration for TabelaVerticalRepositorio on table
 * TAB_VERT_REPOSITORIO in schema Firebird. Codigo is a database-generated identity key, and
 * Apagado is a required fixed-length one-character column. CodigoGrupo, CodigoTabela and
 * CodigoCampo are plain int columns with no relationship set up here.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;

namespace Contexto.DemandaTarefa.Mapping.TabelasVerticais
{
    public class TabelasVerticaisRepositoriosMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<TabelaVerticalRepositorio>
    {
        public TabelasVerticaisRepositoriosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Apagado is the only property with rules in this map: required, fixed length, one
            // character. A null value fails validation on save.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("TAB_VERT_REPOSITORIO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoTabela).HasColumnName("CODIGO_TABELA");
            this.Property(t => t.CodigoCampo).HasColumnName("CODIGO_CAMPO");
            // ValorString has no length limit here, and ValorInteiro is nullable, so a row can
            // hold either value or neither.
            this.Property(t => t.ValorString).HasColumnName("VALOR_STRING");
            this.Property(t => t.ValorInteiro).HasColumnName("VALOR_INTEIRO");
        }
    }
}
