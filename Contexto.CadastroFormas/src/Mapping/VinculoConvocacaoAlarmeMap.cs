/*
 * Maps the link between a driver summons and an alarm occurrence onto VINCULOS_CONVOCACOES_ALARMES
 * in the Firebird schema. It gives column names for all seventeen properties and declares two
 * required relationships. Each row must belong to one ConvocacaoMotorista, appearing in its
 * ListaConvocacoesAlarmes, and to one alarm-type entity.
 */
namespace Contexto.CadastroFormas.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Contexto.CadastroFormas.Entidades;

    public class VinculoConvocacaoAlarmeMap : EntityTypeConfiguration<VinculoConvocacaoAlarme>
    {
        public VinculoConvocacaoAlarmeMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // The key is an identity column, so EF leaves Codigo out of inserts and reads the
            // value the database assigns back into the entity.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VINCULOS_CONVOCACOES_ALARMES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoAlarmeEvento).HasColumnName("CODIGO_ALARME_EVENTO");
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");
            // The property and column names differ here; the mapping to CODIGO_CONVOCACAO is what
            // ties a row to its summons.
            this.Property(t => t.CodigoConvocacaoMotorista).HasColumnName("CODIGO_CONVOCACAO");
            this.Property(t => t.VeiculoIdentificador).HasColumnName("IDENTIFICADOR_VEICULO");
            this.Property(t => t.DataAlarme).HasColumnName("DATA_ALARME");
            this.Property(t => t.Ocorrencia).HasColumnName("OCORRENCIA");
            this.Property(t => t.Velocidade).HasColumnName("VELOCIDADE");
            this.Property(t => t.Reincidente).HasColumnName("REINCIDENTE");
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.CodigoFCV).HasColumnName("CODIGO_FCV");
            // CodigoAlarme, CodigoEmpresa and CodigoVeiculo are plain columns; only the summons
            // code and the alarm-event code are configured as foreign keys.
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.DataExclusao).HasColumnName("DATA_EXCLUSAO");
            this.Property(t => t.InformacoesAdicionais).HasColumnName("INFORMACOES_ADICIONAIS");
            this.Property(t => t.CodigoOperacaoVeiculo).HasColumnName("CODIGO_OPERACAO_VEICULO");
            // Relationships
            this.HasRequired(t => t.ConvocacaoMotorista)
                .WithMany(t => t.ListaConvocacoesAlarmes)
                .HasForeignKey(d => d.CodigoConvocacaoMotorista);

            // CodigoAlarmeEvento, not CodigoAlarme, is the foreign key to TipoAlarmeMotorista.
            // That entity's ListaTiposAlarmesMotoristas collects these rows.
            this.HasRequired(t => t.TipoAlarmeMotorista)
                .WithMany(t => t.ListaTiposAlarmesMotoristas)
                .HasForeignKey(d => d.CodigoAlarmeEvento);
        }
    }
}
