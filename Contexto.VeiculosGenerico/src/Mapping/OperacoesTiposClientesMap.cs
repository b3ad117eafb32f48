/*
 * Maps OperacaoTipoCliente to the OPERACOES_TIPOSCLIENTES table, with Codigo as the key and
 * explicit column names. No facets or relationships are set, so lengths, nullability and key
 * generation follow EF conventions for each property's type.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class OperacoesTiposClientesMap : EntityTypeConfiguration<OperacaoTipoCliente>
    {
        public OperacoesTiposClientesMap()
        {

            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("OPERACOES_TIPOSCLIENTES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // The column name CODIGOTIPOCLIENTES is singular while the property name is plural.
            this.Property(t => t.CodigoTiposClientes).HasColumnName("CODIGOTIPOCLIENTES");
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
            this.Property(t => t.Referenciavel).HasColumnName("REFERENCIAVEL");
        }
    }
}
