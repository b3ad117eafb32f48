using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the last tape-measure value of each vehicle to VEICULOS_ULTIMA_TRENA, one row per
    /// vehicle.
    /// </summary>
    public class VeiculoUltimaTrenaMap : EntityTypeConfiguration<VeiculoUltimaTrena>
    {
        public VeiculoUltimaTrenaMap()
        {
            // Primary Key
            this.HasKey(t => t.CodigoVeiculo);

            // Properties
            this.Property(t => t.CodigoVeiculo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Table & Column Mappings
            this.ToTable("VEICULOS_ULTIMA_TRENA", "Firebird");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            this.Property(t => t.DataHora).HasColumnName("DATAHORA");
            this.Property(t => t.DataHoraGMT).HasColumnName("DATAHORA_GMT");
            this.Property(t => t.Valor).HasColumnName("VALOR");
        }
    }
}
