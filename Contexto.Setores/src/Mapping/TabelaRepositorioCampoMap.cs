using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the field values of a repository row to TABELAS_REPOSITORIO_CAMPOS.
    /// </summary>
    public class TabelaRepositorioCampoMap : EntityTypeConfiguration<TabelaRepositorioCampo>
    {
        public TabelaRepositorioCampoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // ValorString is the only length-limited column; more than 250 characters fails
            // validation before reaching the database.
            this.Property(t => t.ValorString)
                .HasMaxLength(250);

            // Table & Column Mappings
            this.ToTable("TABELAS_REPOSITORIO_CAMPOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoTabelaRepositorio).HasColumnName("CODIGO_TABELAS_REPOSITORIO");
            this.Property(t => t.CodigoMacroArvore).HasColumnName("CODIGO_MACROS_ARVORE");
            this.Property(t => t.ValorString).HasColumnName("VALOR_STRING");
            // ValorString, ValorInteiro, ValorFloat and CodigoMacroValorValido are separate
            // columns and none is required here, so a row may fill any of them.
            this.Property(t => t.ValorInteiro).HasColumnName("VALOR_INTEIRO");
            this.Property(t => t.ValorFloat).HasColumnName("VALOR_FLOAT");
            this.Property(t => t.CodigoMacroValorValido).HasColumnName("CODIGO_MACROS_VALORVALIDO");
        }
    }
}
