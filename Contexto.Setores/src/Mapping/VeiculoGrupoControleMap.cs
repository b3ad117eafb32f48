using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the links between vehicles and control groups to GRUPOSCONTROLE_VEICULOS.
    /// </summary>
    public class VeiculoGrupoControleMap : EntityTypeConfiguration<VeiculoGrupoControle>
    {
        public VeiculoGrupoControleMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("GRUPOSCONTROLE_VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoGrupoControle).HasColumnName("CODIGOGRUPOCONTROLE");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
        }
    }
}
