/*
 * Maps OperacaoTipoReferencia to the OPERACOES_TIPOSREFERNCIAS table, with Codigo as a
 * store-generated identity key. The other properties get column names only, with no length,
 * nullability or relationship rules.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class OperacoesTiposReferenciasMap : EntityTypeConfiguration<OperacaoTipoReferencia>
    {
        public OperacoesTiposReferenciasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

           

            // Table & Column Mappings
            this.ToTable("OPERACOES_TIPOSREFERNCIAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // EF uses these column names verbatim in the SQL it generates. Each one must match the
            // table's spelling exactly, even where it differs from the property name.
            this.Property(t => t.CodigoTipoReferencias).HasColumnName("CODIGOTIPOSREFENCIAS");
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
            this.Property(t => t.Referenciavel).HasColumnName("REFERENCIAVEL");

           
        }
    }
}
