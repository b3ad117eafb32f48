using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class TabelaRepositorioCampoMap : EntityTypeConfiguration<TabelaRepositorioCampo>
    {
        public TabelaRepositorioCampoMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // ValorString holds at most 250 characters; longer text fails EF validation before it
            // reaches the database.
            Property(t => t.ValorString).HasMaxLength(250);

            ToTable("TABELAS_REPOSITORIO_CAMPOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoTabelaRepositorio and the macro codes have no configured relationship, so EF
            // does not check them.
            Property(t => t.CodigoTabelaRepositorio).HasColumnName("CODIGO_TABELAS_REPOSITORIO");
            Property(t => t.CodigoMacroArvore).HasColumnName("CODIGO_MACROS_ARVORE");
            Property(t => t.ValorString).HasColumnName("VALOR_STRING");
            Property(t => t.ValorInteiro).HasColumnName("VALOR_INTEIRO");
            Property(t => t.ValorFloat).HasColumnName("VALOR_FLOAT");
            Property(t => t.CodigoMacroValorValido).HasColumnName("CODIGO_MACROS_VALORVALIDO");
        }
    }
}
