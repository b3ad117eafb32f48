/*
 * Maps FiltroUsuarioVeiculo onto FILTROS_USUARIOS_VEICULOS in the Firebird schema. It sets a
 * database-generated key, an explicit column name for each property, and a required link to the
 * owning Usuario, which lists these rows in its FiltrosVeiculos collection. Nothing here sets
 * lengths or nullability, so those come from the entity's property types and EF conventions.
 */
using Contexto.CadastroFormas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.CadastroFormas.Mapping
{
    public class FiltroUsuarioVeiculoMap : EntityTypeConfiguration<FiltroUsuarioVeiculo>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public FiltroUsuarioVeiculoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // The database assigns Codigo when the row is inserted, and EF copies it back onto the
            // entity.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            this.Property(t => t.Operacoes);

            this.Property(t => t.TiposAlarmesTelemetria);
            this.Property(t => t.Veiculos);
            this.Property(t => t.Dispositivos);

            // Table & Column Mappings
            this.ToTable("FILTROS_USUARIOS_VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoUsuario backs the required Usuario relationship, so a row cannot be saved
            // without a matching user.
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            this.Property(t => t.Veiculos).HasColumnName("VEICULOS");
            this.Property(t => t.Operacoes).HasColumnName("OPERACOES");
            this.Property(t => t.Dispositivos).HasColumnName("DISPOSITIVOS");
            this.Property(t => t.TiposAlarmesTelemetria).HasColumnName("TIPOS_ALARMES_TELEMETRIA");
            this.Property(t => t.DataHora).HasColumnName("DATA_HORA");
            // Here the column name does not follow the property name: QtdDiasAnteriores is stored
            // in QUANTIDADE_DIAS_ANTERIORES.
            this.Property(t => t.QtdDiasAnteriores).HasColumnName("QUANTIDADE_DIAS_ANTERIORES");
            this.Property(t => t.StatusAlarme).HasColumnName("STATUS_ALARME");
            this.Property(t => t.OperacoesCores).HasColumnName("OPERACOES_CORES");
            this.Property(t => t.OperacoesCores).HasColumnName("OPERACOES_CORES");
            this.Property(t => t.ZoomMarkers).HasColumnName("ZOOM_MARKERS");
            this.Property(t => t.QtdMarkers).HasColumnName("QTD_MARKERS");
            this.Property(t => t.ZoomClicar).HasColumnName("ZOOM_CLICAR");
            this.Property(t => t.QtdDeslize).HasColumnName("QTD_DESLIZE");
            this.Property(t => t.Linhas).HasColumnName("LINHAS");

            // Relationships
            this.HasRequired(t => t.Usuario)
                .WithMany(t => t.FiltrosVeiculos)
                .HasForeignKey(d => d.CodigoUsuario);

        }
    }
}
