using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.SetoresShape.Entidades;

namespace Contexto.SetoresShape.Mapping
{
    /// <summary>
    /// Maps GruposControleVeiculos onto GRUPOSCONTROLE_VEICULOS, one vehicle of a control group
    /// per row, with the operation it is controlled under.
    /// </summary>
    public class GruposControleVeiculosMap : EntityTypeConfiguration<GruposControleVeiculos>
    {
        public GruposControleVeiculosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("GRUPOSCONTROLE_VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoGrupoControle).HasColumnName("CODIGOGRUPOCONTROLE");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
        }
    }
}
