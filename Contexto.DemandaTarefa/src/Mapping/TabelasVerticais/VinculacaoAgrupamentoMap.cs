/*
 * Entity Framework fluent configuration for VinculacaoAgrupamento on table
 * VINCULACOES_AGRUPAMENTOS in schema Firebird. Codigo is a database-generated identity key, and
 * the related VinculacaoRegistro collection is set up from the other side in
 * VinculacaoRegistroMap.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;

namespace Contexto.DemandaTarefa.Mapping.TabelasVerticais
{
    internal class VinculacaoAgrupamentoMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<VinculacaoAgrupamento>
    {
        public VinculacaoAgrupamentoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
           
            // Table & Column Mappings
            this.ToTable("VINCULACOES_AGRUPAMENTOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // This second call configures the same Codigo property as the column-name call above,
            // so the order of the two does not matter.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.CodigoVinculacaoTabela).HasColumnName("CODIGO_VINCULACAO_TABELA");
            this.Property(t => t.Apagado).HasColumnName("APAGADO"); 
        }
    }
}
