/*
 * Entity Framework fluent configuration for TabelaRepositorioCampo on table
 * TABELAS_REPOSITORIO_CAMPOS in schema Firebird. Codigo is a database-generated identity key, and
 * ValorString is limited to 250 characters.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;

namespace Contexto.DemandaTarefa.Mapping.TabelasVerticais
{
    public class TabelaRepositorioCampoMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<TabelaRepositorioCampo>
    {
        public TabelaRepositorioCampoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // With a 250-character limit, Entity Framework validation on SaveChanges rejects a
            // longer ValorString, for example one of 251 characters.
            this.Property(t => t.ValorString)
                .HasMaxLength(250);

            // Table & Column Mappings
            this.ToTable("TABELAS_REPOSITORIO_CAMPOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // The column name here is CODIGO_TABELAS_REPOSITORIO, not a direct form of the
            // property name. No navigation or relationship is set up for it.
            this.Property(t => t.CodigoTabelaRepositorio).HasColumnName("CODIGO_TABELAS_REPOSITORIO");
            this.Property(t => t.ValorFloat).HasColumnName("VALOR_FLOAT");
            this.Property(t => t.ValorInteiro).HasColumnName("VALOR_INTEIRO");
            this.Property(t => t.ValorString).HasColumnName("VALOR_STRING");
        }
    }
}
