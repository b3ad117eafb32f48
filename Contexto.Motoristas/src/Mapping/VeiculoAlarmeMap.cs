using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Motoristas.Entidades;

namespace Contexto.Motoristas.Mapping
{
    public class VeiculoAlarmeMap : EntityTypeConfiguration<VeiculoAlarme>
    {
        public VeiculoAlarmeMap()
        {
            // Chave Primária
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // One fixed-length character; EF rejects longer values on save.
            this.Property(t => t.Status)
                .IsFixedLength()
                .HasMaxLength(1);
            // EF checks the 64-character limit on SaveChanges, and a longer value throws a
            // validation error.
            this.Property(t => t.Motorista)
                .HasMaxLength(64);

            // Mapeamento
            this.ToTable("VEICULOS_ALARMES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.CodigoAlarmeEvento).HasColumnName("CODIGOALARMEEVENTO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGOUSUARIO");
            this.Property(t => t.DataHoraAlarme).HasColumnName("DATAHORA_ALARME");
            this.Property(t => t.DataHoraFim).HasColumnName("DATAHORA_FIM");
            this.Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.Velocidade).HasColumnName("VELOCIDADE");
            this.Property(t => t.RegraOrigem).HasColumnName("REGRA_ORIGEM");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGOLINHA");
            this.Property(t => t.CodigoRegistroTerminal).HasColumnName("CODIGOREGISTROTERMINAL");
            // Also the optional foreign key of TerminalOcorrencia, so a null leaves that
            // navigation empty. The column spelling must match the table exactly.
            this.Property(t => t.CodigoRegistroTerminalOcorrenc).HasColumnName("CODIGOREGISTROTERMINAL_OCORRENC");
            this.Property(t => t.Motorista).HasColumnName("MOTORISTA");
            this.Property(t => t.Estornado).HasColumnName("ESTORNADO");
            this.Property(t => t.CodigoAlarmeOrigem).HasColumnName("CODIGO_ALARME_ORIGEM");

            // Relacionamentos
            this.HasOptional(t => t.TerminalOcorrencia)
                .WithMany()
                .HasForeignKey(d => d.CodigoRegistroTerminalOcorrenc);

            // Optional: info rows with a null CodigoVeiculosAlarmes belong to no alarme. The same
            // key also feeds VeiculoATelemetriaMotoristaMap.
            this.HasMany(t => t.VeiculosAlarmesInfDin)
                .WithOptional()
                .HasForeignKey(d => d.CodigoVeiculosAlarmes);

            // Parameters link by CodigoAlarme, matched against this alarme's Codigo; no inverse
            // navigation is declared.
            this.HasMany(t => t.Parametros)
                .WithOptional()
                .HasForeignKey(d => d.CodigoAlarme);
        }
    }
}
