/*
 * Maps LinhasTabelasVeiculo to the LINHAS_TABELAS_VEICULOS table under the schema name Firebird,
 * with a database-generated key and three data columns.
 */
using Contexto.Terminais.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Terminais.Mapping
{
    class LinhasTabelasVeiculoMap : EntityTypeConfiguration<LinhasTabelasVeiculo>
    {
        public LinhasTabelasVeiculoMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // Table & Column Mappings
            ToTable("LINHAS_TABELAS_VEICULOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoLinhaTabela and CodigoVeiculo are plain columns here, so EF loads no related
            // LinhasTabela or vehicle object from them.
            Property(t => t.CodigoLinhaTabela).HasColumnName("CODIGO_LINHA_TABELA");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            Property(t => t.DataHoraFim).HasColumnName("DATA_HORA_FIM");
        }
    }
}
