using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps vehicle periods to VIEW_PERIODOS, a view, keyed by CODIGO.
    /// </summary>
    public class PeriodoMap : EntityTypeConfiguration<Periodo>
    {
        public PeriodoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // No generation is set on the key, so each row's CODIGO must be unique in the view for
            // Entity Framework to track entities correctly.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Properties
            this.Property(t => t.Descricao)
                .HasMaxLength(64);


            // Table & Column Mappings
            this.ToTable("VIEW_PERIODOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Inicio).HasColumnName("INICIO");
            this.Property(t => t.Fim).HasColumnName("FIM");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");


            // Relationships
            this.HasRequired(t => t.Empresa)
                .WithMany(t => t.Periodos)
                .HasForeignKey(d => d.CodigoEmpresa);   
        }
    }
}
