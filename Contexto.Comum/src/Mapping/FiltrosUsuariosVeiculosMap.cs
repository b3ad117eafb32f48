/*
 * Maps FiltroUsuarioVeiculo, a per-user set of vehicle filters and map display settings, to table
 * FILTROS_USUARIOS_VEICULOS under schema "Firebird". It gives the key generated by the database,
 * each column name and the required link to the owning user.
 */
using Contexto.Comum.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Comum.Mapping
{
    public class FiltrosUsuariosVeiculosMap : EntityTypeConfiguration<FiltroUsuarioVeiculo>
    {
        public FiltrosUsuariosVeiculosMap()
        {
            this.HasKey(t => t.Codigo);

            // The database generates Codigo on insert, and EF reads the value back into the entity
            // after saving.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Operacoes);
            this.Property(t => t.TiposAlarmesTelemetria);
            this.Property(t => t.Veiculos);
            this.Property(t => t.Dispositivos);

            this.ToTable("FILTROS_USUARIOS_VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            this.Property(t => t.Veiculos).HasColumnName("VEICULOS");
            this.Property(t => t.Operacoes).HasColumnName("OPERACOES");
            this.Property(t => t.Dispositivos).HasColumnName("DISPOSITIVOS");
            this.Property(t => t.TiposAlarmesTelemetria).HasColumnName("TIPOS_ALARMES_TELEMETRIA");
            this.Property(t => t.DataHora).HasColumnName("DATA_HORA");
            // The property name QtdDiasAnteriores differs from its column
            // QUANTIDADE_DIAS_ANTERIORES, so LINQ queries use the short name while the SQL uses
            // the long one.
            this.Property(t => t.QtdDiasAnteriores).HasColumnName("QUANTIDADE_DIAS_ANTERIORES");
            this.Property(t => t.StatusAlarme).HasColumnName("STATUS_ALARME");
            this.Property(t => t.OperacoesCores).HasColumnName("OPERACOES_CORES");
            this.Property(t => t.OperacoesCores).HasColumnName("OPERACOES_CORES");
            this.Property(t => t.ZoomMarkers).HasColumnName("ZOOM_MARKERS");
            this.Property(t => t.QtdMarkers).HasColumnName("QTD_MARKERS");
            this.Property(t => t.ZoomClicar).HasColumnName("ZOOM_CLICAR");
            this.Property(t => t.QtdDeslize).HasColumnName("QTD_DESLIZE");
            this.Property(t => t.Linhas).HasColumnName("LINHAS");

            // Every vehicle filter needs a user through CodigoUsuario and is listed in that user's
            // FiltrosVeiculos collection.
            this.HasRequired(t => t.Usuario)
                .WithMany(t => t.FiltrosVeiculos)
                .HasForeignKey(d => d.CodigoUsuario);

        }
    }
}
