using Contexto.Veiculos.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps vehicle swaps on duty shifts to LINHAS_JORNADAS_TROCA_VEICULO; every swap must
    /// reference an existing vehicle.
    /// </summary>
    public class LinhaJornadaTrocaVeiculoMap : EntityTypeConfiguration<LinhaJornadaTrocaVeiculo>
    {
        public LinhaJornadaTrocaVeiculoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Aplicado and Apagado are required one-character fixed-length flags, so null or empty
            // values fail validation.
            this.Property(t => t.Aplicado).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("LINHAS_JORNADAS_TROCA_VEICULO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Aplicado).HasColumnName("APLICADO");
            // CodigoJornada is only mapped to a column; no relation to a shift entity is
            // configured here, so no navigation or cascade exists for it.
            this.Property(t => t.CodigoJornada).HasColumnName("CODIGO_JORNADA");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            this.Property(t => t.DataExecucao).HasColumnName("DATA_EXECUCAO");
            // Start, end and insertion timestamps are separate columns from DataExecucao, which
            // keeps the execution date apart from the time window.
            this.Property(t => t.DataHoraInicio).HasColumnName("DATA_HORA_INICIO");
            this.Property(t => t.DataHoraFim).HasColumnName("DATA_HORA_FIM");
            this.Property(t => t.DataHoraInsercao).HasColumnName("DATA_HORA_INSERCAO");

            // Relationships
            this.HasRequired(t => t.Veiculo)
                .WithMany(t => t.JornadasVeiculos)
                .HasForeignKey(d => d.CodigoVeiculo);
        }
    }
}
