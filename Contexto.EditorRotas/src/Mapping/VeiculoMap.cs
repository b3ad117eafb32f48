/*
 * Entity Framework 6 configuration that maps Veiculo to VEICULOS in the Firebird schema, with
 * Codigo as a database-assigned identity key and each listed property bound to an upper-case
 * column.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorRotas.Entidades;

namespace Contexto.EditorRotas.Mapping
{
    public class VeiculoMap : EntityTypeConfiguration<Veiculo>
    {
        public VeiculoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity); 

            // Table & Column Mappings
            this.ToTable("VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // These column names join words without underscores, as in CODIGOEMPRESA and
            // CODIGOTIPO, unlike the other maps, and they must match the VEICULOS table exactly.
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoTipo).HasColumnName("CODIGOTIPO");
            this.Property(t => t.Cadeirante).HasColumnName("CADEIRANTE");
            this.Property(t => t.Placa).HasColumnName("PLACA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            
        }
    }
}
