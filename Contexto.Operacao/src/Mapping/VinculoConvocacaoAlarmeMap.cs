/*
 * Entity Framework configuration that maps VinculoConvocacaoAlarme onto the
 * VINCULOS_CONVOCACOES_ALARMES table in the Firebird schema. Each row links one alarm to a driver
 * summons and to an alarm type through two required foreign keys. It also maps vehicle, company,
 * status and deletion columns. ConvocacaoMotorista.ListaConvocacoesAlarmes is filled through the
 * first of these relationships.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;        // DatabaseGeneratedOption
using Microsoft.Win32;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using InfraEstrutura.Geral.Database;
using InfraEstrutura.Geral.Database.Extensions;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.GenericasExtensions;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
    public class VinculoConvocacaoAlarmeMap : EntityTypeConfiguration<VinculoConvocacaoAlarme>
    {
        public VinculoConvocacaoAlarmeMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            
            // Table & Column Mappings
            this.ToTable("VINCULOS_CONVOCACOES_ALARMES", "Firebird");
            // Codigo is generated by the database on insert, so a new link should not set it.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoAlarmeEvento).HasColumnName("CODIGO_ALARME_EVENTO");
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");
            // CodigoConvocacaoMotorista maps to CODIGO_CONVOCACAO, which is the foreign key the
            // relationship below uses to reach ConvocacaoMotorista.
            this.Property(t => t.CodigoConvocacaoMotorista).HasColumnName("CODIGO_CONVOCACAO");
            this.Property(t => t.VeiculoIdentificador).HasColumnName("IDENTIFICADOR_VEICULO");
            this.Property(t => t.DataAlarme).HasColumnName("DATA_ALARME");
            this.Property(t => t.Ocorrencia).HasColumnName("OCORRENCIA");
            this.Property(t => t.Velocidade).HasColumnName("VELOCIDADE");
            this.Property(t => t.Reincidente).HasColumnName("REINCIDENTE");
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.CodigoFCV).HasColumnName("CODIGO_FCV");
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
            // The alarm type is reached through CodigoAlarmeEvento, not through CodigoAlarme,
            // which gets no relationship here.
            this.HasRequired(t => t.TipoAlarmeMotorista)
                .WithMany(t => t.ListaTiposAlarmesMotoristas)
                .HasForeignKey(d => d.CodigoAlarmeEvento);
        }
    }
}
