namespace Contexto.Veiculos.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Contexto.Veiculos.Entidades;

    /// <summary>
    /// Assignment of a vehicle to a timetable over a start and end time window.
    /// </summary>
    public class LinhaTabelaVeiculoMap : EntityTypeConfiguration<LinhaTabelaVeiculo>
    {
        public LinhaTabelaVeiculoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("LINHAS_TABELAS_VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinhaTabela).HasColumnName("CODIGO_LINHA_TABELA");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            this.Property(t => t.DataHoraFim).HasColumnName("DATA_HORA_FIM");
            this.Property(t => t.DataHoraInicio).HasColumnName("DATA_HORA_INICIO");
            // Kept alongside CodigoVeiculo, so the identifier is stored per assignment rather than
            // read from the vehicle.
            this.Property(t => t.IdentificadorVeiculo).HasColumnName("IDENTIFICADOR_VEICULO");

            // Relationships
            this.HasRequired(t => t.LinhaTabela)
                .WithMany(t => t.LinhasTabelasVeiculos)
                .HasForeignKey(d => d.CodigoLinhaTabela);
            // Both sides are required. Saving an assignment needs an existing timetable and
            // vehicle, and with EF's default conventions, deleting either cascades here.
            this.HasRequired(t => t.Veiculo)
                .WithMany(t => t.LinhasTabelasVeiculos)
                .HasForeignKey(d => d.CodigoVeiculo);

        }
    }
}
